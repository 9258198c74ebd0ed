/* Stand-in for shell32.dll (Windows shell) under Mono on Linux, for the program's own P/Invoke
 * wrapper Shell32Api. There are no shell folders, icons in executables or shell file icons here:
 * each call answers that it has none, and the callers fall back (e.g. to Environment.GetFolderPath). */
#include <stdint.h>

int32_t SHGetFolderPath(intptr_t owner, int32_t csidl, intptr_t token, uint32_t flags, uint16_t *path) { return (int32_t)0x80004005; } /* E_FAIL */
int32_t ExtractIconEx(const uint16_t *file, int32_t index, intptr_t *large, intptr_t *small, int32_t n) { return 0; } /* no icons in the file */
intptr_t SHGetFileInfo(const uint16_t *path, uint32_t attributes, void *info, int32_t size, uint32_t flags) { return 0; }
