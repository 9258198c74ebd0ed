/* Stand-in for glu32.dll (OpenGL utility library) under Mono on Linux, for the callback
 * registration that CyVisu's VertexTesselator imports directly. The tesselator itself is the plain
 * Tao.OpenGl stand-in, which calls no callbacks, so registering one has no effect. */
#include <stdint.h>

void gluTessCallback(intptr_t tess, int32_t which, void *callback) { }
