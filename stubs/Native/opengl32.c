/* Stand-in for the WGL part of opengl32.dll (Windows OpenGL contexts) under Mono on Linux, for the
 * program's own P/Invoke wrapper CyVisu Wgl. The OpenGL calls themselves go to the plain Tao.OpenGl
 * stand-in, so a context here is a numbered handle that is made current and deleted without effect. */
#include <stdint.h>

intptr_t wglCreateContext(intptr_t hdc) { static intptr_t next = 0x2000; return __atomic_add_fetch(&next, 4, __ATOMIC_RELAXED); }
int32_t wglDeleteContext(intptr_t context) { return 1; }
int32_t wglMakeCurrent(intptr_t hdc, intptr_t context) { return 1; }
/* The glyph display lists and metrics stay as the caller made them (empty). */
int32_t wglUseFontOutlinesW(intptr_t hdc, int32_t first, int32_t count, int32_t listBase, float deviation, float extrusion, int32_t format, void *metrics) { return 1; }
