/* Stand-in for ComCtl32.dll (Windows common controls) under Mono on Linux, for the program's own
 * P/Invoke wrapper ComCtl32Api. Mono's Windows Forms draws the controls; this library reports the
 * common controls version 6.0 and holds no native image lists. */
#include <stdint.h>

typedef struct { int32_t cbSize, dwMajorVersion, dwMinorVersion, dwBuildNumber, dwPlatformID; } DLLVERSIONINFO;
int32_t DllGetVersion(DLLVERSIONINFO *v) { v->dwMajorVersion = 6; v->dwMinorVersion = 0; v->dwBuildNumber = 0; v->dwPlatformID = 2; return 0; } /* DLLVER_PLATFORM_NT, S_OK */
int32_t ImageList_Add(intptr_t list, intptr_t bitmap, intptr_t mask) { return -1; } /* no native image list: not added */
