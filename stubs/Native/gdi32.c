/* Stand-in for gdi32.dll (Windows GDI) under Mono on Linux, for the program's own P/Invoke
 * wrappers (Gdi32Api, GdiDrawing, CyCore cursors, Infragistics). Drawing goes through
 * System.Drawing here; GDI calls on a device context draw nothing and report success. GDI objects
 * are plain numbered handles that only this library takes back; a DIB section gets real memory
 * for its pixels. Mono's global config maps gdi32.dll to libgdiplus, so the assemblies that import
 * it carry a dllmap to this library (see Native.csproj). */
#include <stdint.h>
#include <stdlib.h>

static intptr_t new_handle(void) { static intptr_t next = 0x1000; return __atomic_add_fetch(&next, 4, __ATOMIC_RELAXED); }

int32_t BitBlt(intptr_t dst, int32_t x, int32_t y, int32_t w, int32_t h, intptr_t src, int32_t sx, int32_t sy, int32_t rop) { return 1; }

typedef struct { int32_t biSize, biWidth, biHeight; int16_t biPlanes, biBitCount; int32_t biCompression, biSizeImage; } BITMAPINFOHEADER;
/* The pixels live in memory of the caller's size; the handle is that memory. */
intptr_t CreateDIBSection(intptr_t hdc, const BITMAPINFOHEADER *bi, uint32_t usage, void **bits, intptr_t section, uint32_t offset)
{
    size_t stride = ((size_t)abs(bi->biWidth) * (size_t)bi->biBitCount + 31) / 32 * 4;
    *bits = calloc(stride * (size_t)abs(bi->biHeight) + 1, 1);
    return (intptr_t)*bits;
}
int32_t StretchDIBits(intptr_t hdc, int32_t xd, int32_t yd, int32_t wd, int32_t hd, int32_t xs, int32_t ys, int32_t ws, int32_t hs, const int32_t *bits, const void *bi, uint32_t usage, int32_t rop) { return abs(hs); }

int32_t SwapBuffers(intptr_t hdc) { return 1; }
int32_t ChoosePixelFormat(intptr_t hdc, const void *pfd) { return 1; } /* the one format: the renderer stand-in's */
int32_t SetPixelFormat(intptr_t hdc, int32_t format, const void *pfd) { return 1; }

intptr_t CreateFont(int32_t h, int32_t w, int32_t esc, int32_t orient, int32_t weight, int32_t italic, int32_t underline, int32_t strike,
    uint32_t charset, uint32_t outPrec, uint32_t clipPrec, uint32_t quality, uint32_t pitch, const uint16_t *face) { return new_handle(); }
intptr_t CreateFontIndirect(const void *logfont) { return new_handle(); }
intptr_t CreatePen(int32_t style, int32_t width, int32_t color) { return new_handle(); }
intptr_t CreateSolidBrush(int32_t color) { return new_handle(); }
intptr_t GetStockObject(int32_t index) { return 0x100 + index * 4; }
intptr_t SelectObject(intptr_t hdc, intptr_t obj) { return GetStockObject(0); } /* previous object: a stock one */
int32_t DeleteObject(intptr_t obj) { return 1; }
int32_t GetObject(intptr_t obj, int32_t size, void *buffer) { return 0; } /* no native bitmaps to describe */

int32_t TextOut(intptr_t hdc, int32_t x, int32_t y, const uint16_t *s, int32_t n) { return 1; }
uint32_t SetTextAlign(intptr_t hdc, int32_t mode) { return 0; }   /* previous: TA_LEFT|TA_TOP */
int32_t SetROP2(intptr_t hdc, int32_t mode) { return 13; }        /* previous: R2_COPYPEN */
int32_t SetBkMode(intptr_t hdc, int32_t mode) { return 2; }       /* previous: OPAQUE */
int32_t Rectangle(intptr_t hdc, int32_t l, int32_t t, int32_t r, int32_t b) { return 1; }
int32_t Ellipse(intptr_t hdc, int32_t l, int32_t t, int32_t r, int32_t b) { return 1; }
int32_t Arc(intptr_t hdc, int32_t l, int32_t t, int32_t r, int32_t b, int32_t xs, int32_t ys, int32_t xe, int32_t ye) { return 1; }
int32_t MoveToEx(intptr_t hdc, int32_t x, int32_t y, int32_t *prev) { if (prev) prev[0] = prev[1] = 0; return 1; }
int32_t LineTo(intptr_t hdc, int32_t x, int32_t y) { return 1; }
int32_t SelectClipRgn(intptr_t hdc, intptr_t rgn) { return rgn ? 2 : 1; } /* SIMPLEREGION / NULLREGION */
int32_t SetViewportOrgEx(intptr_t hdc, int32_t x, int32_t y, int32_t *prev) { if (prev) prev[0] = prev[1] = 0; return 1; }
int32_t BeginPath(intptr_t hdc) { return 1; }
int32_t EndPath(intptr_t hdc) { return 1; }
int32_t FillPath(intptr_t hdc) { return 1; }
int32_t SaveDC(intptr_t hdc) { return 1; }
int32_t RestoreDC(intptr_t hdc, int32_t saved) { return 1; }
