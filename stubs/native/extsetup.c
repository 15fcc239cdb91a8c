/*
 * Stand-in for the product's native setup helper extsetup.dll (cdecl):
 *   GetDorrinexClientTyp() - the client type of this PC, from the installation registered in the
 *                            registry (HKLM\Software[\Wow6432Node]\DORRINEX\Setup\Destinations, ZMIS,
 *                            as Mono stores it: $MONO_REGISTRY_PATH or /etc/mono/registry) and that
 *                            installation's master\config\setup.cfg and config\deployment\addeploy.ini.
 *                            No registered installation: CLIENT_TYP_UNKNOWN (0).
 *   IsSetupFolderOK()      - whether a folder can take an installation; the reason when not.
 * Values as in the caller's ENUM_DORRINEX_CLIENTTYP: 0 unknown, 1 single user, 2 server,
 * 3 workstation, 4 variant 5 (stationary), 5 variant 6 (mobile).
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>
#include <libgen.h>

#define MAXP 4096

static void slashes(char *p)
{
    for (; *p; p++) if (*p == '\\') *p = '/';
}

static void trim(char *s)
{
    char *a = s, *e;
    while (*a && isspace((unsigned char)*a)) a++;
    if (a != s) memmove(s, a, strlen(a) + 1);
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
}

/* INI value, section and key case-insensitive; 1 when found */
static int ini_get(const char *file, const char *section, const char *key, char *out, size_t cap)
{
    char line[MAXP], cur[MAXP] = "";
    FILE *f = fopen(file, "r");
    if (!f) return 0;
    while (fgets(line, sizeof line, f)) {
        trim(line);
        if (line[0] == '[') {
            char *e = strchr(line, ']');
            if (e) { *e = 0; snprintf(cur, sizeof cur, "%s", line + 1); trim(cur); }
            continue;
        }
        char *eq = strchr(line, '=');
        if (!eq || strcasecmp(cur, section) != 0) continue;
        *eq = 0;
        trim(line);
        if (strcasecmp(line, key) == 0) {
            snprintf(out, cap, "%s", eq + 1);
            trim(out);
            fclose(f);
            return 1;
        }
    }
    fclose(f);
    return 0;
}

static void xml_unescape(char *s)
{
    static const char *from[] = { "&amp;", "&lt;", "&gt;", "&quot;", "&apos;" };
    static const char to[] = { '&', '<', '>', '"', '\'' };
    char *r = s, *w = s;
    while (*r) {
        int done = 0;
        for (int i = 0; i < 5 && !done; i++) {
            size_t n = strlen(from[i]);
            if (strncmp(r, from[i], n) == 0) { *w++ = to[i]; r += n; done = 1; }
        }
        if (!done) *w++ = *r++;
    }
    *w = 0;
}

/* the registered ZMIS path from Mono's registry files; 1 when found */
static int registered_zmis(char *out, size_t cap)
{
    static const char *keys[] = { "software/dorrinex/setup/destinations", "software/wow6432node/dorrinex/setup/destinations" };
    const char *base = getenv("MONO_REGISTRY_PATH");
    if (!base || !*base) base = "/etc/mono/registry";
    for (int k = 0; k < 2; k++) {
        char path[MAXP], buf[65536];
        snprintf(path, sizeof path, "%s/LocalMachine/%s/values.xml", base, keys[k]);
        FILE *f = fopen(path, "r");
        if (!f) continue;
        size_t n = fread(buf, 1, sizeof buf - 1, f);
        fclose(f);
        buf[n] = 0;
        char *v = strstr(buf, "name=\"ZMIS\"");
        if (!v) continue;
        char *start = strchr(v, '>');
        char *end = start ? strstr(start, "</value>") : NULL;
        if (!start || !end) continue;
        *end = 0;
        snprintf(out, cap, "%s", start + 1);
        xml_unescape(out);
        trim(out);
        if (*out) return 1;
    }
    return 0;
}

int GetDorrinexClientTyp(void)
{
    char zmis[MAXP], file[MAXP], mode[256] = "", master[MAXP] = "";
    if (!registered_zmis(zmis, sizeof zmis)) return 0;
    /* a network path as ZMIS: this PC works on a network installation */
    if ((zmis[0] == '\\' && zmis[1] == '\\') || (zmis[0] == '/' && zmis[1] == '/')) return 3;
    slashes(zmis);
    snprintf(file, sizeof file, "%s/master/config/setup.cfg", zmis);
    if (!ini_get(file, "ZMiS Setup", "InstallMode", mode, sizeof mode)) return 0;
    if (strcasecmp(mode, "SEPARAT") == 0) return 4;
    if (strcasecmp(mode, "SERVER") == 0) return 2;
    if (strcasecmp(mode, "SINGLE") == 0) {
        snprintf(file, sizeof file, "%s/config/deployment/addeploy.ini", zmis);
        /* a single-user installation tied to a master installation is the mobile variant */
        if (ini_get(file, "Deployment", "MasterFolder", master, sizeof master) && *master) return 5;
        return 1;
    }
    if (strcasecmp(mode, "CLIENT") == 0 || strcasecmp(mode, "WORKSTATION") == 0) return 3;
    return 0;
}

int IsSetupFolderOK(const char *folder, const char *destination, char *msg)
{
    char path[MAXP], parent[MAXP];
    struct stat st;
    const char *dest = (destination && *destination) ? destination : "die Installation";
    if (msg) msg[0] = 0;
    if (!folder || !*folder) {
        if (msg) snprintf(msg, 4096, "Es wurde kein Verzeichnis für %s angegeben.", dest);
        return 0;
    }
    if (strlen(folder) > 200) {
        if (msg) snprintf(msg, 4096, "Der Pfad \"%s\" ist zu lang (höchstens 200 Zeichen).", folder);
        return 0;
    }
    if (strpbrk(folder, ";%\"<>|*?")) {
        if (msg) snprintf(msg, 4096, "Der Pfad \"%s\" enthält ungültige Zeichen.", folder);
        return 0;
    }
    snprintf(path, sizeof path, "%s", folder);
    slashes(path);
    if (stat(path, &st) == 0) {
        if (!S_ISDIR(st.st_mode)) {
            if (msg) snprintf(msg, 4096, "\"%s\" ist kein Verzeichnis.", folder);
            return 0;
        }
        if (access(path, W_OK) != 0) {
            if (msg) snprintf(msg, 4096, "Im Verzeichnis \"%s\" fehlen die Schreibrechte für %s.", folder, dest);
            return 0;
        }
        return 1;
    }
    /* not there yet: it can be created when its parent exists and is writable */
    snprintf(parent, sizeof parent, "%s", path);
    char *p = dirname(parent);
    if (stat(p, &st) != 0 || !S_ISDIR(st.st_mode)) {
        if (msg) snprintf(msg, 4096, "Das übergeordnete Verzeichnis von \"%s\" existiert nicht.", folder);
        return 0;
    }
    if (access(p, W_OK) != 0) {
        if (msg) snprintf(msg, 4096, "Das Verzeichnis \"%s\" kann nicht angelegt werden (keine Schreibrechte).", folder);
        return 0;
    }
    return 1;
}
