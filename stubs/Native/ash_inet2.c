/* Stand-in for ash_inet2.dll (the registration and online-update library behind the program's
 * AshInet2Api) under Mono on Linux. It is a licence service that never grants a registration:
 * the library reports itself not initialised, the registration manager refuses, the start checks
 * answer AinetResult.False ("not registered"), and there are no update/web menu entries, pages or
 * menu commands. What follows from these answers is decided by the program's own code. */
#include <stdint.h>
#include <stdlib.h>

/* AshInet2Api.AinetResult (numbered from Ok = 0) and AINET_FALSE. */
enum { AINET_FALSE = 0, RESULT_ERROR = 3, RESULT_FALSE = 9 };

int32_t ainet_Init(int32_t version) { return AINET_FALSE; }
void ainet_SetOption(int32_t option, int32_t activate) { }
void ainet_SetBaseFolder(const uint16_t *folder) { }
void ainet_SetProductID(const uint16_t *product) { }
void ainet_SetProductVersion(const uint16_t *version) { }
void ainet_SetProductName(const uint16_t *name) { }
void ainet_SetProductLang(const uint16_t *lang) { }
void ainet_SetRegistryKey(uintptr_t baseKey, const uint16_t *key) { }
void ainet_SetUserRegistryKey(uintptr_t baseKey, const uint16_t *key) { }
void ainet_SetRegisterRegistryKey(uintptr_t baseKey, const uint16_t *key) { }
void ainet_SetSystemRegistryKey(uintptr_t baseKey, const uint16_t *key) { }
int32_t ainet_InitRegistrationManager(const uint16_t *secret, const uint16_t *keyVersion, const uint16_t *keyId,
    const uint16_t *v1, const uint16_t *v2, const uint16_t *v3) { return AINET_FALSE; }
int32_t ainet_StartAllChecks(intptr_t parent) { return RESULT_FALSE; } /* not registered */
int32_t ainet_OpenWebTargetInBrowser(const uint16_t *target) { return 0; }
void ainet_Shutdown(intptr_t parent) { }
void ainet_Destroy(void) { }

int32_t ainet_GetMenuItemsCount(int32_t menu) { return 0; }
int32_t ainet_GetMenuItemsID(int32_t menu, int32_t index) { return 0; }
intptr_t ainet_GetMenuItemsText(int32_t menu, int32_t index) { return 0; }
intptr_t ainet_GetMenuItemsImage(int32_t menu, int32_t index) { return 0; }
int32_t ainet_ProcessMenuItem(intptr_t parent, int32_t id) { return RESULT_ERROR; }

intptr_t ainet_GetProductDisplayVersion(const uint16_t *version) { return 0; }
void ainet_FreeString(void *s) { free(s); }
void ainet_FreeWideString(void *s) { free(s); }
