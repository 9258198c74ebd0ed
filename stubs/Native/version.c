/* Stand-in for version.dll (Windows file version resources) under Mono on Linux, for the
 * program's own P/Invoke declarations in Bits interop. Files here carry no Windows version
 * resource: every query answers that there is none. */
#include <errno.h>
#include <stdint.h>

#define ERROR_RESOURCE_TYPE_NOT_FOUND 1813
int32_t GetFileVersionInfoSize(const uint16_t *file, int32_t *handle) { *handle = 0; errno = ERROR_RESOURCE_TYPE_NOT_FOUND; return 0; }
int32_t GetFileVersionInfo(const uint16_t *file, int32_t handle, int32_t len, void *data) { errno = ERROR_RESOURCE_TYPE_NOT_FOUND; return 0; }
int32_t VerQueryValue(const void *block, const uint16_t *subBlock, void **buffer, uint32_t *len) { *buffer = 0; *len = 0; errno = ERROR_RESOURCE_TYPE_NOT_FOUND; return 0; }
