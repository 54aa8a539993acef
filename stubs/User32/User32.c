/*
 * Stand-in for Windows' User32.dll, for running WebMapControl under Mono.
 * Not the real Win32 API: it holds only what CustomWebBrowser calls on every window message.
 * Built with "gcc -shared -fPIC" into libUser32.so beside each program that shows the map
 * control; Mono resolves [DllImport("User32.dll")] to it.
 */
#include <stddef.h>

/*
 * GetWindow(hwnd, uCmd): the window related to hwnd by uCmd.
 * Mono's WebBrowser has no native child window (no Internet Explorer_Server),
 * so every relation answers "none" (NULL), as Win32 does when there is no such window.
 */
void *GetWindow(void *hwnd, unsigned int uCmd)
{
    (void)hwnd;
    (void)uCmd;
    return NULL;
}
