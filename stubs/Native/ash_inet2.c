/* Stand-in for ash_inet2.dll (the registration and online-update library behind the program's
 * AshInet2Api) under Mono on Linux. It is a licence service that never grants a registration:
 * the library reports itself not initialised, the registration manager refuses, the start checks
 * and the "Register" entry answer AinetResult.False ("not registered"), and "Buy" is refused.
 * Its menus list the library's commands (settings, online, help); a web command calls the web
 * service at the address set in ASH_INET_URL (default http://localhost/, this machine) and
 * answers Error when it is refused. What follows from these answers is decided by the program's
 * own code. */
#include <stdint.h>
#include <stdlib.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>
#include <netdb.h>
#include <sys/socket.h>

/* AshInet2Api.AinetResult (numbered from Ok = 0) and AINET_FALSE. */
enum { AINET_FALSE = 0, RESULT_OK = 0, RESULT_ERROR = 3, RESULT_ABORTED = 4, RESULT_FALSE = 9 };

/* AshInet2Api.AinetMenuID, and the web page each web command opens. */
enum { SEPARATOR = 0, SETTINGS_SERVICE_CHANNEL, INET_BUY, INET_TELL_A_FRIEND, INET_MY_ACCOUNT, TODAYS_OFFERS,
       NEWSLETTER, HOMEPAGE, PRODUCTS, SUPPORT, ONLINE_UPGRADES, ONLINE_UPDATES, INET_REGISTER };
typedef struct { int32_t id; const char *text; const char *target; } MenuItem;
static const MenuItem settingsMenu[] = { { SETTINGS_SERVICE_CHANNEL, "Service channel settings...", "servicechannel" } };
static const MenuItem onlineMenu[] = {
    { INET_MY_ACCOUNT, "My account", "account" }, { TODAYS_OFFERS, "Today's offers", "offers" },
    { NEWSLETTER, "Newsletter", "newsletter" }, { SEPARATOR, "", 0 },
    { INET_REGISTER, "Register...", 0 }, { INET_BUY, "Buy...", 0 }, { INET_TELL_A_FRIEND, "Tell a friend...", "tellafriend" },
    { SEPARATOR, "", 0 }, { ONLINE_UPDATES, "Online updates...", "updates" }, { ONLINE_UPGRADES, "Online upgrades...", "upgrades" } };
static const MenuItem helpMenu[] = {
    { HOMEPAGE, "Homepage", "homepage" }, { PRODUCTS, "Products", "products" }, { SUPPORT, "Support", "support" } };

/* AshInet2Api.AinetMenuType: Settings = 0, MyAccount (online) = 1, Help = 2. */
static const MenuItem *menuItems(int32_t menu, int32_t *count)
{
    switch (menu) {
    case 0: *count = sizeof settingsMenu / sizeof *settingsMenu; return settingsMenu;
    case 1: *count = sizeof onlineMenu / sizeof *onlineMenu; return onlineMenu;
    case 2: *count = sizeof helpMenu / sizeof *helpMenu; return helpMenu;
    default: *count = 0; return 0;
    }
}

static const MenuItem *menuItem(int32_t menu, int32_t index)
{
    int32_t count;
    const MenuItem *items = menuItems(menu, &count);
    return (index >= 0 && index < count) ? &items[index] : 0;
}

/* Calls the web service for a page: GET <ASH_INET_URL><target> over HTTP; nonzero if it answered 200. */
static int callWebService(const char *target)
{
    const char *url = getenv("ASH_INET_URL");
    char host[256], port[8] = "80", request[512], reply[16] = "";
    const char *path;
    struct addrinfo hints = { 0 }, *address = 0;
    int answered = 0, sock;
    if (!url || !*url) url = "http://localhost/";
    if (strncmp(url, "http://", 7) == 0) url += 7;
    path = strchr(url, '/');
    snprintf(host, sizeof host, "%.*s", (int)(path ? path - url : (long)strlen(url)), url);
    if (strchr(host, ':')) { snprintf(port, sizeof port, "%s", strchr(host, ':') + 1); *strchr(host, ':') = 0; }
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, port, &hints, &address) != 0) return 0;
    sock = socket(address->ai_family, address->ai_socktype, address->ai_protocol);
    if (sock >= 0 && connect(sock, address->ai_addr, address->ai_addrlen) == 0) {
        snprintf(request, sizeof request, "GET %s%s HTTP/1.0\r\nHost: %s\r\n\r\n", path ? path : "/", target, host);
        if (write(sock, request, strlen(request)) > 0 && read(sock, reply, sizeof reply - 1) > 0)
            answered = strncmp(reply + 8, " 200", 4) == 0;
    }
    if (sock >= 0) close(sock);
    freeaddrinfo(address);
    fprintf(stderr, "ash_inet2 stand-in: web service %s%s%s %s\n", host, path ? path : "/", target, answered ? "answered" : "refused");
    return answered;
}

/* A menu text as a newly allocated UTF-16 string (freed by ainet_FreeWideString). */
static intptr_t wideString(const char *text)
{
    size_t i, length = strlen(text);
    uint16_t *wide = malloc((length + 1) * sizeof *wide);
    for (i = 0; i <= length; i++) wide[i] = (unsigned char)text[i];
    return (intptr_t)wide;
}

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
int32_t ainet_OpenWebTargetInBrowser(const uint16_t *target)
{
    char name[128];
    size_t i = 0;
    for (; target && target[i] && i < sizeof name - 1; i++) name[i] = (char)target[i];
    name[i] = 0;
    return callWebService(name);
}
void ainet_Shutdown(intptr_t parent) { }
void ainet_Destroy(void) { }

int32_t ainet_GetMenuItemsCount(int32_t menu) { int32_t count; menuItems(menu, &count); return count; }
int32_t ainet_GetMenuItemsID(int32_t menu, int32_t index) { const MenuItem *item = menuItem(menu, index); return item ? item->id : SEPARATOR; }
intptr_t ainet_GetMenuItemsText(int32_t menu, int32_t index) { const MenuItem *item = menuItem(menu, index); return wideString(item ? item->text : ""); }
intptr_t ainet_GetMenuItemsImage(int32_t menu, int32_t index) { return 0; } /* no icons */
int32_t ainet_ProcessMenuItem(intptr_t parent, int32_t id)
{
    int32_t menu, index, count;
    if (id == INET_REGISTER) { fprintf(stderr, "ash_inet2 stand-in: not registered\n"); return RESULT_FALSE; }
    if (id == INET_BUY) { fprintf(stderr, "ash_inet2 stand-in: purchase refused\n"); return RESULT_ABORTED; }
    for (menu = 0; menu < 3; menu++)
        for (index = 0, menuItems(menu, &count); index < count; index++)
            if (menuItem(menu, index)->id == id && menuItem(menu, index)->target)
                return callWebService(menuItem(menu, index)->target) ? RESULT_OK : RESULT_ERROR;
    return RESULT_ERROR;
}

intptr_t ainet_GetProductDisplayVersion(const uint16_t *version) { return 0; }
void ainet_FreeString(void *s) { free(s); }
void ainet_FreeWideString(void *s) { free(s); }
