/* Stand-in for uxtheme.dll (Windows visual styles) under Mono on Linux, for the program's own
 * P/Invoke wrappers (UxThemeApi, CyGUI ThemeManager, Infragistics XPThemes). No visual styles are
 * active here: theme queries say so and the callers draw their classic look. */
#include <stdint.h>

#define E_FAIL ((int32_t)0x80004005)
int32_t IsThemeActive(void) { return 0; }
int32_t IsAppThemed(void) { return 0; }
intptr_t OpenThemeData(intptr_t hwnd, const void *classList) { return 0; }
int32_t CloseThemeData(intptr_t theme) { return 0; }
intptr_t GetWindowTheme(intptr_t hwnd) { return 0; }
int32_t GetThemeColor(intptr_t theme, int32_t part, int32_t state, int32_t prop, int32_t *color) { *color = 0; return E_FAIL; }
int32_t DrawThemeBackground(intptr_t theme, intptr_t hdc, int32_t part, int32_t state, const void *rect, const void *clip) { return E_FAIL; }
int32_t SetWindowTheme(intptr_t hwnd, const uint16_t *app, const uint16_t *idList) { return 0; }
int32_t GetCurrentThemeName(uint16_t *file, int32_t nFile, uint16_t *color, int32_t nColor, uint16_t *size, int32_t nSize)
{
    if (file && nFile > 0) *file = 0;
    if (color && nColor > 0) *color = 0;
    if (size && nSize > 0) *size = 0;
    return E_FAIL;
}
