/* Stand-in for mapi32.dll (Simple MAPI of the system's mail client) under Mono on Linux, for the
 * program's own P/Invoke wrapper MAPI. No mail client is registered here: sending answers failure. */
#include <stdint.h>

#define MAPI_E_FAILURE 2
uint32_t MAPISendMail(void *session, void *uiParam, void *message, uint32_t flags, uint32_t reserved) { return MAPI_E_FAILURE; }
