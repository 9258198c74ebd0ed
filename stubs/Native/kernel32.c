/* Stand-in for kernel32.dll (Windows base services) under Mono on Linux, for the program's own
 * P/Invoke wrappers (Kernel32Api, StopWatch, Bits interop, Infragistics XPThemes). Memory moves,
 * timers and critical sections really work (memmove, CLOCK_MONOTONIC, recursive pthread mutex);
 * named pipes, volumes and resource modules do not exist here and fail with a Win32 error code. */
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_MOD_NOT_FOUND 126
#define ERROR_CALL_NOT_IMPLEMENTED 120
/* Mono's SetLastError=true reads errno after the call. */
#define FAIL(code, value) do { errno = (code); return (value); } while (0)

static void utf16_to_utf8(const uint16_t *s, char *out, size_t size) /* BMP is enough for paths */
{
    size_t n = 0;
    for (; s && *s && n + 4 < size; s++) {
        uint16_t c = *s == '\\' ? '/' : *s;
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = 0xC0 | c >> 6; out[n++] = 0x80 | (c & 0x3F); }
        else { out[n++] = 0xE0 | c >> 12; out[n++] = 0x80 | (c >> 6 & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
    }
    out[n] = 0;
}

/* DRIVE_FIXED (3) for an existing folder, DRIVE_NO_ROOT_DIR (1) otherwise. */
uint32_t GetDriveType(const uint16_t *root)
{
    char p[4096]; struct stat st;
    utf16_to_utf8(root, p, sizeof p);
    return stat(p[0] ? p : "/", &st) == 0 && S_ISDIR(st.st_mode) ? 3 : 1;
}
int32_t SetDllDirectory(const uint16_t *path) { return 1; } /* Mono probes the assembly's folder itself */
void RtlMoveMemory(void *dest, const void *src, int32_t size) { memmove(dest, src, (size_t)size); }

/* CRITICAL_SECTION as the wrapper declares it; DebugInfo holds the recursive mutex (the managed
 * struct may be moved by the GC, the mutex behind the pointer is not). */
typedef struct { void *DebugInfo; int32_t LockCount, RecursionCount; intptr_t OwningThread, LockSemaphore; uintptr_t SpinCount; } CRITICAL_SECTION;
void InitializeCriticalSection(CRITICAL_SECTION *cs)
{
    pthread_mutexattr_t a; pthread_mutex_t *m = malloc(sizeof *m);
    pthread_mutexattr_init(&a); pthread_mutexattr_settype(&a, PTHREAD_MUTEX_RECURSIVE);
    pthread_mutex_init(m, &a); pthread_mutexattr_destroy(&a);
    memset(cs, 0, sizeof *cs); cs->DebugInfo = m;
}
void EnterCriticalSection(CRITICAL_SECTION *cs) { pthread_mutex_lock(cs->DebugInfo); }
void LeaveCriticalSection(CRITICAL_SECTION *cs) { pthread_mutex_unlock(cs->DebugInfo); }

int32_t QueryPerformanceFrequency(int64_t *f) { *f = 1000000000; return 1; }
int32_t QueryPerformanceCounter(int64_t *c)
{
    struct timespec t; clock_gettime(CLOCK_MONOTONIC, &t);
    *c = (int64_t)t.tv_sec * 1000000000 + t.tv_nsec; return 1;
}

/* No Win32 named pipes: INVALID_HANDLE_VALUE. */
intptr_t CreateNamedPipe(const uint16_t *name, uint32_t openMode, uint32_t pipeMode, uint32_t maxInst, uint32_t outSize, uint32_t inSize, uint32_t timeout, void *sa) { FAIL(ERROR_CALL_NOT_IMPLEMENTED, -1); }
intptr_t CreateFile(const uint16_t *name, uint32_t access, uint32_t share, void *sa, uint32_t disposition, uint32_t flags, intptr_t tmpl) { FAIL(ERROR_FILE_NOT_FOUND, -1); }
int32_t ConnectNamedPipe(intptr_t pipe, void *overlapped) { FAIL(ERROR_CALL_NOT_IMPLEMENTED, 0); }
int32_t DisconnectNamedPipe(intptr_t pipe) { FAIL(ERROR_CALL_NOT_IMPLEMENTED, 0); }

int32_t GetVolumeNameForVolumeMountPoint(const uint16_t *mountPoint, intptr_t *volumeName) { FAIL(ERROR_CALL_NOT_IMPLEMENTED, 0); }
int32_t GetVolumePathName(const uint16_t *fileName, intptr_t volumeName, uint16_t *rootPath, int64_t *rootLen, uint16_t *mountPoint, int64_t *mountLen, int32_t *rootType) { FAIL(ERROR_CALL_NOT_IMPLEMENTED, 0); }

/* No Windows modules to read resources from. */
intptr_t LoadLibraryEx(const uint16_t *file, intptr_t hFile, uint32_t flags) { FAIL(ERROR_MOD_NOT_FOUND, 0); }
int32_t FreeLibrary(intptr_t module) { return 1; }
intptr_t FindResource(intptr_t module, intptr_t name, const uint16_t *type) { return 0; }
int32_t SizeofResource(intptr_t module, intptr_t resInfo) { return 0; }
intptr_t LoadResource(intptr_t module, intptr_t resInfo) { return 0; }
