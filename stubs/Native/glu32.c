/* Stand-in for glu32.dll (OpenGL utility library) under Mono on Linux, for the callback
 * registration that CyVisu's VertexTesselator imports directly. A tessellator made by the Tao.OpenGl
 * stand-in's gluNewTess points at its callback slots, one for each of GLU_TESS_BEGIN ...
 * GLU_TESS_COMBINE_DATA: the callback goes into its slot, from where that tessellator calls it. */
#include <stdint.h>

#define GLU_TESS_BEGIN 100100
#define GLU_TESS_COMBINE_DATA 100111

void gluTessCallback(void **tess, int32_t which, void *callback)
{
	if (which >= GLU_TESS_BEGIN && which <= GLU_TESS_COMBINE_DATA)
		tess[which - GLU_TESS_BEGIN] = callback;
}
