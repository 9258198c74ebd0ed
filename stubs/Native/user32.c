/* Stand-in for user32.dll (Windows window manager) under Mono on Linux, for the program's own
 * P/Invoke wrappers (User32Api, Infragistics XPThemes). There are no Win32 windows here: window
 * and drawing calls do nothing and report success, queries answer "nothing" (0/NULL). */
#include <stdint.h>
#include <string.h>

/* A device context stands for the window it was asked for; the gdi32 stand-in draws nothing on it. */
intptr_t GetDC(intptr_t hWnd) { return hWnd ? hWnd : 1; }
int32_t ReleaseDC(intptr_t hWnd, intptr_t hDC) { return 1; }
int32_t MessageBeep(uint32_t uType) { return 1; }
intptr_t SetFocus(intptr_t hWnd) { return 0; }                   /* no previously focused Win32 window */
int32_t SendMessage(intptr_t hWnd, int32_t msg, int32_t wParam, intptr_t lParam) { return 0; } /* no Win32 control answers */
int32_t PostMessage(intptr_t hWnd, int32_t msg, int32_t wParam, int32_t lParam) { return 0; } /* no Win32 queue: not posted */
/* Same name, same id, in the range Windows uses for registered messages (0xC000-0xFFFF). */
int32_t RegisterWindowMessage(const uint16_t *s)
{
    uint32_t h = 5381;
    while (s && *s) h = h * 33 + *s++;
    return 0xC000 + (int32_t)(h % 0x4000);
}
int32_t DestroyIcon(intptr_t hIcon) { return 1; }
typedef struct { int32_t fIcon, xHotspot, yHotspot; intptr_t hbmMask, hbmColor; } ICONINFO;
/* An icon handle of Mono's GDI+ is its image, so it serves as its own colour and mask bitmap. */
int32_t GetIconInfo(intptr_t hIcon, ICONINFO *info) { memset(info, 0, sizeof *info); if (!hIcon) return 0; info->fIcon = 1; info->hbmColor = info->hbmMask = hIcon; return 1; }
int32_t ShowScrollBar(intptr_t hWnd, int32_t wBar, int32_t bShow) { return 1; }
intptr_t GetWindowLong(intptr_t hWnd, int32_t nIndex) { return 0; } /* no style bits set */
intptr_t LoadImage(intptr_t hInst, const uint16_t *name, uint32_t type, int32_t cx, int32_t cy, uint32_t load) { return 0; }
