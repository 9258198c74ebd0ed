/* Stand-in for winmm.dll (Windows multimedia timers and RIFF helpers) under Mono on Linux, for the
 * program's own P/Invoke wrapper WinMMAPI (imported as "Winmm.dll" and "winmm.dll"; the library is
 * built under both names). The millisecond timer is real (CLOCK_MONOTONIC). */
#include <ctype.h>
#include <stdint.h>
#include <time.h>

uint32_t timeGetTime(void)
{
    struct timespec t; clock_gettime(CLOCK_MONOTONIC, &t);
    return (uint32_t)((uint64_t)t.tv_sec * 1000 + (uint64_t)t.tv_nsec / 1000000);
}
uint32_t timeBeginPeriod(uint32_t ms) { return 0; } /* TIMERR_NOERROR: the clock is already fine */
uint32_t timeEndPeriod(uint32_t ms) { return 0; }
/* Four characters, blank-padded, packed low byte first; MMIO_TOUPPER (0x10) upper-cases them. */
int32_t mmioStringToFOURCCA(const char *s, int32_t flags)
{
    uint32_t cc = 0; int end = 0;
    for (int i = 0; i < 4; i++) {
        unsigned char c = end || !s || !s[i] ? (end = 1, ' ') : (unsigned char)s[i];
        cc |= (uint32_t)(flags & 0x10 ? toupper(c) : c) << (8 * i);
    }
    return (int32_t)cc;
}
