/*
 * Offers static calls for ads, purchases, event logs and store prompts to other scripts and UI
 * handlers, and keeps no state between calls. Each Android-side call looks up the activity's
 * currentActivity, invokes a named Java method, and drops the call if the activity is null. Each
 * iOS call runs only when the platform is the iPhone player. ShowBannerAd(int) turns an int flag
 * into either the show call or the hide call.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// Bridges to the native side: Android calls go to the player activity by JNI and skip desktop;
/// the rest go by __Internal imports, which only the iOS player has.
/// </summary>
public static class internalAMW
{
	[DllImport("__Internal", EntryPoint = "_ShowRateWindow")]
	static extern void _ShowRateWindow();
	[DllImport("__Internal", EntryPoint = "_SetBannerAdVisible")]
	static extern void _SetBannerAdVisible(int hide, int adType);
	[DllImport("__Internal", EntryPoint = "_ShowMoreGame")]
	static extern void _ShowMoreGame();
	[DllImport("__Internal", EntryPoint = "_Weibo")]
	static extern void _Weibo(int num);
	[DllImport("__Internal", EntryPoint = "_NewVersion")]
	static extern void _NewVersion(string title,string content);
	[DllImport("__Internal", EntryPoint = "_ShowLimei")]
	static extern void _ShowLimei();
	[DllImport("__Internal", EntryPoint = "_CheckMoneyLimei")]
	static extern void _CheckMoneyLimei();
	[DllImport("__Internal", EntryPoint = "_ShowChartboost")]
	static extern void _ShowChartboost();
	[DllImport("__Internal", EntryPoint = "_ShowFlurryAd")]
	static extern void _ShowFlurryAd();
	[DllImport("__Internal", EntryPoint = "_NeedShowFullAd")]
	static extern bool _NeedShowFullAd();
	[DllImport("__Internal", EntryPoint = "_ShowPelnevioFullAd")]
	static extern void _ShowPelnevioFullAd();
	
	public static void sendFlurryLog(string log){
		// The using declarations dispose the class and activity handles when the enclosing block
		// ends, after the call is made.
		if (SystemInfo.deviceType != DeviceType.Desktop) {
			using AndroidJavaClass jc = new AndroidJavaClass("com.dalvivex.crazyclimber.UnityPlayerNativeActivity");
			using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			if (jo != null) {
				// The log text goes to the Java sendLog method unchanged.
				jo.Call("sendLog",log);
			}
		}
	}

        /* buy coin with iap */
        public static void BuyCoin(int type)
        {
            Debug.Log("BuyCoin");
            if (SystemInfo.deviceType != DeviceType.Desktop)
            {
                      using AndroidJavaClass jc = new AndroidJavaClass("com.dalvivex.crazyclimber.UnityPlayerNativeActivity");
                      using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                      if (jo != null)
                      {
                        // The purchase type goes to the Java buyCoin method unchanged.
                        jo.Call("buyCoin", type);
                      }
            }
        }  

	public static void ShowBannerAd(int hide)
	{
		// Zero hides the banner; any other value, negatives included, shows it. For example,
		// ShowBannerAd(1) shows it.
		if(hide == 0)
			HideBannerAd();
		else
			ShowBannerAd();
	}
	
	public static void ShowBannerAd()
	{
		if (SystemInfo.deviceType != DeviceType.Desktop){
			using AndroidJavaClass jc = new AndroidJavaClass("com.dalvivex.crazyclimber.UnityPlayerNativeActivity");
			if(jc != null)
			{
				using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");		
				if (jo != null){
					// Each Java ad call in this class passes the same fixed string argument.
					jo.Call("showBannerAd","abc");
				}
			}
		}
	}
	
	public static void HideBannerAd()
	{
		if (SystemInfo.deviceType != DeviceType.Desktop){
			using AndroidJavaClass jc = new AndroidJavaClass("com.dalvivex.crazyclimber.UnityPlayerNativeActivity");
			if(jc != null)
			{
				using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");		
				if (jo != null){
					jo.Call("hideBannerAd","abc");
				}
			}
		}
	}

	public static bool NeedShowFullAd()
	{
        // Returns true on every platform without asking the native side, so callers always treat a
        // full-screen ad as due.
        return true;
	}

	public static void ShowPelnevioFullAd()
	{
		if (SystemInfo.deviceType != DeviceType.Desktop){
			using AndroidJavaClass jc = new AndroidJavaClass("com.dalvivex.crazyclimber.UnityPlayerNativeActivity");
			using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");		
			if (jo != null){
				jo.Call("showFullAd","abc");
			}
		}
	}

	public static void MoreGame_Show()
	{

	}
	
	public static void Weibo(int num)
	{
	}
	
	public static void NewVersion(string title,string content)
	{
		// On any other platform, Android included, this call does nothing.
		if (Application.platform == RuntimePlatform.IPhonePlayer){
			_NewVersion(title,content);
		}
	}
	
	public static void ShowRateWindow()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer){
			_ShowRateWindow();
		}
	}
	
	public static void ShowLimei()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer){
			_ShowLimei();
		}
	}

	public static void CheckMoneyLimei()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
			_CheckMoneyLimei();
		}
	}

	public static void ShowChartboost()
	{
			// The ad is held back while the club page or the purchase page is on screen, and on
			// any platform other than the iPhone player.
			if(Game.gameState != eGameState.GameState_ShowClubPage && Game.gameState != eGameState.GameState_ShowIAPPage)
			{
				if (Application.platform == RuntimePlatform.IPhonePlayer)
				{
					_ShowChartboost();
				}
			}
	}
	
	public static void ShowFlurryAd()
	{

			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				_ShowFlurryAd();
			}
	}	
}
