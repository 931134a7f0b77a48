/* Stand-in for the iOS side of the game's native plug-ins (ads, rating, analytics, sharing): the
   functions the scripts import from "__Internal". Each prints the call and its arguments, and
   keeps it in a log that _StandInCalls returns; none shows anything. _NeedShowFullAd answers no.
   Built by stubs/Stubs.csproj as lib__Internal.so. */
#include <stdio.h>
#include <string.h>

static char calls[65536];

#define CALL(...) do { \
	char line[1024]; \
	snprintf(line, sizeof line, __VA_ARGS__); \
	printf("[iOS] %s\n", line); \
	fflush(stdout); \
	if (strlen(calls) + strlen(line) + 2 < sizeof calls) { strcat(calls, line); strcat(calls, "\n"); } \
} while (0)

const char *_StandInCalls(void) { return calls; }

void _ShowRateWindow(void) { CALL("_ShowRateWindow()"); }
void _SetBannerAdVisible(int hide, int adType) { CALL("_SetBannerAdVisible(%d, %d)", hide, adType); }
void _ShowMoreGame(void) { CALL("_ShowMoreGame()"); }
void _Weibo(int num) { CALL("_Weibo(%d)", num); }
void _NewVersion(const char *title, const char *content) { CALL("_NewVersion(\"%s\", \"%s\")", title, content); }
void _ShowLimei(void) { CALL("_ShowLimei()"); }
void _CheckMoneyLimei(void) { CALL("_CheckMoneyLimei()"); }
void _ShowChartboost(void) { CALL("_ShowChartboost()"); }
void _ShowFlurryAd(void) { CALL("_ShowFlurryAd()"); }
int _NeedShowFullAd(void) { CALL("_NeedShowFullAd()"); return 0; }
void _ShowPelnevioFullAd(void) { CALL("_ShowPelnevioFullAd()"); }
void _Facebook_Show(int num) { CALL("_Facebook_Show(%d)", num); }
void _Twitter_Show(int num) { CALL("_Twitter_Show(%d)", num); }
void _SetLanguage(void) { CALL("_SetLanguage()"); }
void _Flurry_Launch_App(int x) { CALL("_Flurry_Launch_App(%d)", x); }
void _Flurry_GameOver(int coin, float timeLength, int id, int rebornTimes, const char *floorNumRangeText, int floorTableID)
{
	CALL("_Flurry_GameOver(%d, %.1f, %d, %d, \"%s\", %d)", coin, timeLength, id, rebornTimes, floorNumRangeText, floorTableID);
}
void _Flurry_Reborn(int id, const char *floorNumRangeText, int floorTableID)
{
	CALL("_Flurry_Reborn(%d, \"%s\", %d)", id, floorNumRangeText, floorTableID);
}
void _Flurry_IAP_SucceedeNoServer(const char *title, const char *content) { CALL("_Flurry_IAP_SucceedeNoServer(\"%s\", \"%s\")", title, content); }
void _Flurry_IAP_Try(const char *title, const char *content) { CALL("_Flurry_IAP_Try(\"%s\", \"%s\")", title, content); }
void _Flurry_IAP_Succeeded(const char *title, const char *content) { CALL("_Flurry_IAP_Succeeded(\"%s\", \"%s\")", title, content); }
void _Flurry_IAP_Fail(const char *title, const char *content) { CALL("_Flurry_IAP_Fail(\"%s\", \"%s\")", title, content); }
