/*
 * Stand-in for the Win32 window calls the parts import from user32.dll and kernel32.dll:
 *   GetConsoleWindow - a handle for the console when the process has a terminal, else NULL
 *   ShowWindow       - shows/hides that console (its state is kept; a terminal cannot vanish),
 *                      returns whether it was visible before
 *   FindWindow       - top-level windows by title; there are no Win32 windows here, so none is
 *                      found (NULL)
 *   SendMessage      - to a window FindWindow found; with no such window nothing is delivered (0)
 */
#include <stdint.h>
#include <stddef.h>
#include <unistd.h>

#define SW_HIDE 0

static int console_visible = 1;
static char console_dummy;

void *GetConsoleWindow(void)
{
    return (isatty(0) || isatty(1) || isatty(2)) ? (void *)&console_dummy : NULL;
}

int ShowWindow(void *hwnd, int cmd)
{
    if (hwnd == NULL || hwnd != (void *)&console_dummy) return 0;
    int before = console_visible;
    console_visible = (cmd != SW_HIDE);
    return before;
}

void *FindWindow(const char *class_name, const char *window_name)
{
    (void)class_name; (void)window_name;
    return NULL;
}

intptr_t SendMessage(void *hwnd, unsigned int msg, intptr_t wparam, intptr_t lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}
