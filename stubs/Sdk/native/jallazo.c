/* Stand-in for the Windows PC sign-in library "JallaZo" (an outside native SDK): not the real
 * library. It has the entry points WindowsInterface imports and answers them at once, on the
 * caller's thread, through the callback the game set: showLogon signs in one fixed local PC
 * user ("sdkLogin"), GettokenAsync hands out a token for that user ("sdkGetToken"). The other
 * calls have nothing to do here. Built by stubs/Stubs.csproj into libJallaZo.so. */
#include <math.h>
#include <stdio.h>

typedef void (*CallBack)(const char *msg);

static CallBack callback;
static int initialised;
static int signedIn;
static int tokens;

#define PC_USER_ID "360100001"

static void answer(const char *msg)
{
    if (callback)
        callback(msg);
}

float GetDistance(float x1, float y1, float x2, float y2)
{
    return sqrtf((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
}

void SetCallBack(CallBack cb) { callback = cb; }

void InitSDK(void) { initialised = 1; }

void unInitSDK(void) { initialised = 0; signedIn = 0; }

void showLogon(float left, float top, float right, float bottom)
{
    (void)left; (void)top; (void)right; (void)bottom;
    if (!initialised)
    {
        answer("{\"cmd\":\"sdkLogin\",\"oprVal\":false,\"oprInfo\":\"not initialised\"}");
        return;
    }
    signedIn = 1;
    answer("{\"cmd\":\"sdkLogin\",\"oprVal\":true,\"oprInfo\":\"{\\\"Type\\\":\\\"360\\\","
           "\\\"LoginName\\\":\\\"pc_player\\\",\\\"UserName\\\":\\\"PC Player\\\","
           "\\\"UserToken\\\":\\\"login-" PC_USER_ID "\\\",\\\"UserID\\\":\\\"" PC_USER_ID "\\\","
           "\\\"AuthYid\\\":\\\"y" PC_USER_ID "\\\"}\"}");
}

void GettokenAsync(void)
{
    char msg[256];
    if (!signedIn)
    {
        answer("{\"cmd\":\"sdkGetToken\",\"oprVal\":false,\"oprInfo\":\"not signed in\"}");
        return;
    }
    snprintf(msg, sizeof msg,
             "{\"cmd\":\"sdkGetToken\",\"oprVal\":true,\"oprInfo\":\"{\\\"token\\\":\\\"t%s-%d\\\"}\"}",
             PC_USER_ID, ++tokens);
    answer(msg);
}

void GamePayEx(const char *serverId, const char *authYId, const char *userId, const char *expandInfo)
{
    (void)serverId; (void)authYId; (void)userId; (void)expandInfo;
}

void callSDKFunction(const char *msg) { (void)msg; }

void openProtocol(void) {}

void openPrivacy(void) {}
