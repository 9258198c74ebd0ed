/* Stand-in for dwmapi.dll (Windows Desktop Window Manager) under Mono on Linux, for the program's
 * own P/Invoke wrapper DwmApi: desktop composition is off. */
#include <stdint.h>

int32_t DwmIsCompositionEnabled(int32_t *enabled) { *enabled = 0; return 0; }
