/* Stand-in for sevlock.dll (the licence lock behind the program's SevLockApi: trial periods,
 * licence key files, registered user) under Mono on Linux. It is a licence service that never
 * grants a licence: start-up and access answer 7 (the code the callers treat as an expired
 * trial), the trial is expired and used up, key files are not accepted (0), nothing is registered,
 * and there is no serial, user data or application id (null strings). What follows from these
 * answers is decided by the program's own code. */
#include <stdint.h>

enum { SEVLOCK_EXPIRED = 7, DAYS_USED = 9999 };

int32_t Init(const uint16_t *part1, const uint16_t *part2, const uint16_t *part3) { return 0; }
int32_t StartUp(const uint16_t *applicationId) { return SEVLOCK_EXPIRED; }
int32_t InitializeAccess(const uint16_t *applicationId, int32_t trialDays) { return SEVLOCK_EXPIRED; }
int32_t DaysUsed(void) { return DAYS_USED; }
int32_t TrialExpired(int32_t trialDays) { return 1; }
int32_t SetExpired(int32_t expired) { return 0; }
int32_t ReadKeyFile(const uint16_t *path, int32_t mode) { return 0; }
int32_t RemoveData(int32_t mode) { return 0; }
int32_t IsRegisteredWithSerial(int32_t *wrongSerial) { *wrongSerial = 0; return 0; }
uint16_t *GetSerial(void) { return 0; }
uint16_t *GetUserData(int32_t field) { return 0; }
uint16_t *AppID(void) { return 0; }
