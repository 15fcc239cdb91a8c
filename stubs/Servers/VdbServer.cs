// Stand-in for the REST API of the power-of-attorney database (VDB, outside server) that part 002
// talks to, on http://127.0.0.1:PORT/vdb/api/ with a port chosen at run time. Routes:
//   POST auth/login                                           {username,password} -> {accessToken}
//   GET  organizations                                        the organisations of the user
//   GET  organizations/{org}/announcement-addresses           announcement addresses
//   POST organizations/{org}/tax-powers-of-attorney           create (validated; 400 with errors)
//   POST organizations/{org}/tax-powers-of-attorney/search    one page (size, page)
//   GET|PUT|DELETE organizations/{org}/tax-powers-of-attorney/{id}
//   POST organizations/{org}/tax-powers-of-attorney/{id}/pdf  the form as PDF
// Powers of attorney are kept in memory per organisation. Errors are problem+json; a transmitted
// power of attorney can neither be changed nor deleted (409). Written from the calls of 002.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public partial class VdbServer : IDisposable
    {
        private const string Pfad = "/vdb/api/";
        private const int MaxBody = 1024 * 1024;
        private static readonly string[] Uebermittelt = { "SUCCESSFULLY_TRANSMITTED", "PARTIALLY_VALID", "MARKED_FOR_DELETION" };

        private readonly object _lock = new object();
        private readonly Dictionary<string, string> _benutzer = new Dictionary<string, string>();
        private readonly HashSet<string> _token = new HashSet<string>();
        private readonly List<JObject> _organisationen = new List<JObject>();
        private readonly Dictionary<int, List<JObject>> _adressen = new Dictionary<int, List<JObject>>();
        private readonly Dictionary<int, SortedDictionary<int, JObject>> _vollmachten = new Dictionary<int, SortedDictionary<int, JObject>>();
        private readonly List<string> _anfragen = new List<string>();
        private HttpListener _listener;
        private Thread _thread;
        private int _naechsteId = 1001;

        public VdbServer(string benutzer, string passwort)
        {
            _benutzer[benutzer] = passwort;
        }

        /// <summary>Base address of the API, e.g. http://127.0.0.1:40123/vdb/api/ (after Start).</summary>
        public string BaseAddress { get; private set; }

        /// <summary>Delay before the sign-in is answered (to let a client run into its timeout).</summary>
        public TimeSpan Anmeldeverzoegerung { get; set; }

        /// <summary>"METHOD path" of every request so far.</summary>
        public IList<string> Anfragen { get { lock (_lock) return _anfragen.ToList(); } }

        public VdbServer Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            BaseAddress = "http://127.0.0.1:" + port + Pfad;
            _listener = new HttpListener();
            _listener.Prefixes.Add(BaseAddress);
            _listener.Start();
            _thread = new Thread(Annehmen) { IsBackground = true, Name = "VdbServer" };
            _thread.Start();
            return this;
        }

        public void Stop()
        {
            if (_listener == null)
                return;
            try { _listener.Stop(); _listener.Close(); } catch (ObjectDisposedException) { }
            _listener = null;
            _thread?.Join(2000);
        }

        public void Dispose() { Stop(); }

        #region Daten

        public void OrganisationAnlegen(int id, string name)
        {
            lock (_lock)
            {
                _organisationen.Add(new JObject { ["id"] = id, ["name"] = name, ["selfEmployed"] = false, ["chamberType"] = "CHAMBER_OF_TAX_CONSULTANTS" });
                _adressen[id] = new List<JObject>();
                _vollmachten[id] = new SortedDictionary<int, JObject>();
            }
        }

        public void BekanntgabeadresseAnlegen(int organisation, int id, string strasse, string plz, string ort, string email)
        {
            lock (_lock)
            {
                _adressen[organisation].Add(new JObject
                {
                    ["id"] = id,
                    ["shortAddressStreet"] = strasse,
                    ["shortCity"] = ort,
                    ["postalCode"] = plz,
                    ["countryCode"] = "DE",
                    ["orgContactDetail"] = new JObject { ["emailAddress"] = email }
                });
            }
        }

        /// <summary>The powers of attorney of an organisation (copies).</summary>
        public IList<JObject> Vollmachten(int organisation)
        {
            lock (_lock)
                return _vollmachten[organisation].Values.Select(v => (JObject)v.DeepClone()).ToList();
        }

        /// <summary>
        /// Sets the status as the VDB's processing would (e.g. SUCCESSFULLY_TRANSMITTED once the tax
        /// office has the power of attorney); a transmitted one gets its date and reference number.
        /// </summary>
        public void SetzeStatus(int organisation, int id, string status)
        {
            lock (_lock)
            {
                JObject vollmacht = _vollmachten[organisation][id];
                vollmacht["status"] = status;
                vollmacht["statusText"] = StatusText(status);
                foreach (JObject stnr in vollmacht["taxNumbers"] ?? new JArray())
                    stnr["statusText"] = StatusText(status);
                if (Uebermittelt.Contains(status))
                {
                    vollmacht["transmissionDate"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
                    vollmacht["referenceNumber"] = string.Format("VDB-{0}-{1}", organisation, id);
                    vollmacht["prepopulatedTaxReturnCall"] = "YES";
                }
            }
        }

        private static string StatusText(string status)
        {
            switch (status)
            {
                case "TRANSMITTABLE": return "Übermittelbar";
                case "NOT_TRANSMITTABLE": return "Nicht übermittelbar";
                case "SUCCESSFULLY_TRANSMITTED": return "Erfolgreich übermittelt";
                case "PARTIALLY_VALID": return "Teilweise gültig";
                case "REJECTED": return "Abgelehnt";
                case "CANCELLED": return "Widerrufen";
                default: return status;
            }
        }

        #endregion

        #region HTTP

        private void Annehmen()
        {
            var listener = _listener;
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception ex) when (ex is HttpListenerException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Bearbeiten(context));
            }
        }

        private void Bearbeiten(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                string route = request.Url.AbsolutePath.Substring(Pfad.Length).TrimEnd('/');
                lock (_lock)
                    _anfragen.Add(request.HttpMethod + " " + route);

                string body = LeseBody(request);
                Antwort antwort;
                if (route == "auth/login")
                {
                    if (Anmeldeverzoegerung > TimeSpan.Zero)
                        Thread.Sleep(Anmeldeverzoegerung);
                    antwort = request.HttpMethod == "POST" ? Anmelden(body) : Fehler(405, "Method Not Allowed", "Nur POST.");
                }
                else if (!Angemeldet(request))
                {
                    antwort = Fehler(401, "Unauthorized", "Keine oder eine ungültige Anmeldung.");
                }
                else
                {
                    lock (_lock)
                        antwort = Weiterleiten(request.HttpMethod, route, body);
                }
                Senden(response, antwort);
            }
            catch (Exception ex)
            {
                try { Senden(response, Fehler(500, "Internal Server Error", ex.Message)); } catch { }
            }
        }

        private static string LeseBody(HttpListenerRequest request)
        {
            if (!request.HasEntityBody)
                return string.Empty;
            if (request.ContentLength64 > MaxBody)
                throw new InvalidDataException("Anfrage zu groß");
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        private bool Angemeldet(HttpListenerRequest request)
        {
            string kopf = request.Headers["Authorization"] ?? string.Empty;
            if (!kopf.StartsWith("Bearer "))
                return false;
            lock (_lock)
                return _token.Contains(kopf.Substring(7).Trim());
        }

        private Antwort Anmelden(string body)
        {
            JObject anmeldung = Parse(body);
            string benutzer = (string)anmeldung?["username"];
            string passwort = (string)anmeldung?["password"];
            string erwartet;
            lock (_lock)
            {
                if (benutzer == null || !_benutzer.TryGetValue(benutzer, out erwartet) || erwartet != passwort)
                    return Fehler(401, "Unauthorized", "Benutzername oder Passwort ist falsch.");
                string token = Guid.NewGuid().ToString("N");
                _token.Add(token);
                return Json(200, new JObject { ["accessToken"] = token, ["tokenType"] = "Bearer", ["expiresIn"] = 3600 });
            }
        }

        private Antwort Weiterleiten(string methode, string route, string body)
        {
            if (route == "organizations" && methode == "GET")
                return Json(200, new JObject { ["organizations"] = new JArray(_organisationen.Select(o => o.DeepClone())) });

            Match m = Regex.Match(route, @"^organizations/(\d+)/(announcement-addresses|tax-powers-of-attorney)(?:/(search|\d+))?(?:/(pdf))?$");
            if (!m.Success)
                return Fehler(404, "Not Found", "Unbekannte Route: " + route);
            int org = int.Parse(m.Groups[1].Value);
            if (!_vollmachten.ContainsKey(org))
                return Fehler(404, "Not Found", "Organisation " + org + " ist nicht vorhanden.");

            string teil = m.Groups[3].Value;
            if (m.Groups[2].Value == "announcement-addresses")
            {
                if (teil != "" || methode != "GET")
                    return Fehler(405, "Method Not Allowed", route);
                return Json(200, new JObject { ["announcementAddresses"] = new JArray(_adressen[org].Select(a => a.DeepClone())) });
            }

            if (teil == "")
                return methode == "POST" ? Anlegen(org, body) : Fehler(405, "Method Not Allowed", route);
            if (teil == "search")
                return methode == "POST" ? Suchen(org, body) : Fehler(405, "Method Not Allowed", route);

            int id = int.Parse(teil);
            JObject vollmacht;
            if (!_vollmachten[org].TryGetValue(id, out vollmacht))
                return Fehler(404, "Not Found", "Die Vollmacht " + id + " ist nicht vorhanden.");

            if (m.Groups[4].Success && m.Groups[4].Value == "pdf")
                return methode == "POST" ? Pdf(vollmacht) : Fehler(405, "Method Not Allowed", route);

            switch (methode)
            {
                case "GET":
                    return Json(200, vollmacht);
                case "PUT":
                    if (Uebermittelt.Contains((string)vollmacht["status"]))
                        return Fehler(409, "Conflict", "Eine übermittelte Vollmacht kann so nicht geändert werden.");
                    return Aendern(vollmacht, body);
                case "DELETE":
                    if (Uebermittelt.Contains((string)vollmacht["status"]))
                        return Fehler(409, "Conflict", "Die Vollmacht ist übermittelt und kann nicht gelöscht werden.");
                    _vollmachten[org].Remove(id);
                    return new Antwort { Status = 204 };
                default:
                    return Fehler(405, "Method Not Allowed", route);
            }
        }

        private Antwort Anlegen(int org, string body)
        {
            JObject neu = Parse(body);
            var fehler = Pruefen(neu);
            if (fehler.Count > 0)
                return Fehler(400, "Bad Request", "Die Vollmacht ist unvollständig.", fehler);

            int id = _naechsteId++;
            var vollmacht = (JObject)neu.DeepClone();
            vollmacht["id"] = id;
            vollmacht["organizationId"] = org;
            vollmacht["prepopulatedTaxReturnCall"] = "NO";
            vollmacht["taxNumbers"] = SteuernummernMitStatus((JArray)neu["taxNumbers"], "TRANSMITTABLE");
            vollmacht["status"] = "TRANSMITTABLE";
            vollmacht["statusText"] = StatusText("TRANSMITTABLE");
            vollmacht["transmissionDate"] = null;
            vollmacht["referenceNumber"] = null;
            _vollmachten[org][id] = vollmacht;
            return Json(201, vollmacht);
        }

        private Antwort Aendern(JObject vollmacht, string body)
        {
            JObject neu = Parse(body);
            var fehler = Pruefen(neu);
            if (fehler.Count > 0)
                return Fehler(400, "Bad Request", "Die Vollmacht ist unvollständig.", fehler);
            foreach (var feld in neu.Properties().Where(p => p.Name != "taxNumbers"))
                vollmacht[feld.Name] = feld.Value.DeepClone();
            vollmacht["taxNumbers"] = SteuernummernMitStatus((JArray)neu["taxNumbers"], (string)vollmacht["status"]);
            return Json(200, vollmacht);
        }

        private static JArray SteuernummernMitStatus(JArray steuernummern, string status)
        {
            return new JArray(steuernummern.Select(s => new JObject
            {
                ["taxNumber"] = s["taxNumber"],
                ["taxOfficeId"] = s["taxOfficeId"],
                ["statusText"] = StatusText(status),
                ["taxAccountRetrievalStatus"] = "NO_STATUS",
                ["source"] = "IMPORT"
            }));
        }

        /// <summary>Checks a new or changed power of attorney; one entry per error.</summary>
        private static List<JObject> Pruefen(JObject vollmacht)
        {
            var fehler = new List<JObject>();
            if (vollmacht == null)
            {
                fehler.Add(FehlerEintrag("Kein JSON-Objekt.", ""));
                return fehler;
            }
            var mandant = vollmacht["mandator"] as JObject;
            string typ = (string)mandant?["mandatorType"];
            if (mandant == null || string.IsNullOrEmpty(typ))
                fehler.Add(FehlerEintrag("Der Mandant fehlt.", "/mandator"));
            else if (string.Equals(typ, "COMPANY", StringComparison.OrdinalIgnoreCase))
            {
                if (string.IsNullOrWhiteSpace((string)mandant["companyName"]))
                    fehler.Add(FehlerEintrag("Der Firmenname fehlt.", "/mandator/companyName"));
            }
            else
            {
                if (string.IsNullOrWhiteSpace((string)mandant["lastname"]))
                    fehler.Add(FehlerEintrag("Der Name fehlt.", "/mandator/lastname"));
                string idnr = ((string)mandant["taxId"] ?? "").Replace(" ", "");
                if (!Regex.IsMatch(idnr, @"^\d{11}$"))
                    fehler.Add(FehlerEintrag("Die Steuer-ID muss 11 Ziffern haben.", "/mandator/taxId"));
            }

            var steuernummern = vollmacht["taxNumbers"] as JArray;
            if (steuernummern == null || steuernummern.Count == 0)
                fehler.Add(FehlerEintrag("Mindestens eine Steuernummer ist anzugeben.", "/taxNumbers"));
            else
                for (int i = 0; i < steuernummern.Count; i++)
                {
                    int fa = (int?)steuernummern[i]["taxOfficeId"] ?? 0;
                    if (fa < 1000 || fa > 9999)
                        fehler.Add(FehlerEintrag("Die Finanzamtsnummer muss 4 Ziffern haben.", "/taxNumbers/" + i + "/taxOfficeId"));
                    if (string.IsNullOrWhiteSpace((string)steuernummern[i]["taxNumber"]))
                        fehler.Add(FehlerEintrag("Die Steuernummer fehlt.", "/taxNumbers/" + i + "/taxNumber"));
                }
            return fehler;
        }

        private Antwort Suchen(int org, string body)
        {
            JObject suche = Parse(body) ?? new JObject();
            int size = Math.Max(1, (int?)suche["size"] ?? 10);
            int page = Math.Max(0, (int?)suche["page"] ?? 0);
            var alle = _vollmachten[org].Values.ToList();
            return Json(200, new JObject
            {
                ["taxPowersOfAttorney"] = new JArray(alle.Skip(page * size).Take(size).Select(v => v.DeepClone())),
                ["totalElements"] = alle.Count,
                ["totalPages"] = (alle.Count + size - 1) / size,
                ["currentPage"] = page
            });
        }

        #endregion

        #region PDF

        /// <summary>A one-page PDF with the main data of the power of attorney.</summary>
        private static Antwort Pdf(JObject vollmacht)
        {
            var mandant = (JObject)vollmacht["mandator"];
            string name = string.Equals((string)mandant["mandatorType"], "COMPANY", StringComparison.OrdinalIgnoreCase)
                ? (string)mandant["companyName"]
                : ((string)mandant["firstname"] + " " + (string)mandant["lastname"]).Trim();
            var zeilen = new List<string>
            {
                "Vollmacht fuer Steuersachen Nr. " + vollmacht["id"],
                "Mandant: " + name,
                "Status: " + vollmacht["status"]
            };
            zeilen.AddRange(vollmacht["taxNumbers"].Select(s => "Steuernummer " + s["taxNumber"] + " (Finanzamt " + s["taxOfficeId"] + ")"));

            var inhalt = new StringBuilder("BT /F1 12 Tf 50 780 Td 16 TL\n");
            foreach (var zeile in zeilen)
                inhalt.Append("(").Append(PdfText(zeile)).Append(") Tj T*\n");
            inhalt.Append("ET");

            var objekte = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Length " + Encoding.ASCII.GetByteCount(inhalt.ToString()) + " >>\nstream\n" + inhalt + "\nendstream"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var versatz = new List<int>();
            for (int i = 0; i < objekte.Length; i++)
            {
                versatz.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objekte[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objekte.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int v in versatz)
                pdf.Append(v.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objekte.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return new Antwort { Status = 200, ContentType = "application/pdf", Body = Encoding.ASCII.GetBytes(pdf.ToString()) };
        }

        private static string PdfText(string text)
        {
            var sb = new StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c == '(' || c == ')' || c == '\\') sb.Append('\\').Append(c);
                else if (c < 128) sb.Append(c);
                else sb.Append('?');
            }
            return sb.ToString();
        }

        #endregion

        #region Antworten

        private sealed class Antwort
        {
            public int Status;
            public string ContentType;
            public byte[] Body;
        }

        private static JObject Parse(string body)
        {
            try
            {
                return string.IsNullOrWhiteSpace(body) ? null : JObject.Parse(body);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static JObject FehlerEintrag(string detail, string pointer)
        {
            return new JObject { ["detail"] = detail, ["pointer"] = pointer, ["code"] = "VALIDATION" };
        }

        private static Antwort Json(int status, JToken inhalt)
        {
            return new Antwort { Status = status, ContentType = "application/json; charset=utf-8", Body = Encoding.UTF8.GetBytes(inhalt.ToString(Formatting.None)) };
        }

        private static Antwort Fehler(int status, string titel, string detail, List<JObject> fehler = null)
        {
            var problem = new JObject { ["type"] = "about:blank", ["status"] = status, ["title"] = titel, ["detail"] = detail };
            if (fehler != null)
                problem["errors"] = new JArray(fehler);
            var antwort = Json(status, problem);
            antwort.ContentType = "application/problem+json; charset=utf-8";
            return antwort;
        }

        private static void Senden(HttpListenerResponse response, Antwort antwort)
        {
            response.StatusCode = antwort.Status;
            if (antwort.Body != null)
            {
                response.ContentType = antwort.ContentType;
                response.ContentLength64 = antwort.Body.Length;
                response.OutputStream.Write(antwort.Body, 0, antwort.Body.Length);
            }
            response.Close();
        }

        #endregion
    }
}
