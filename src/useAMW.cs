/*
 * Receives button presses and native callbacks for the more-games panel, sharing and rating.
 * MoreGame asks the Java activity to show its more-games ad, and MoreGame_Hide destroys the listed
 * buttons. Both rating callbacks mark the review as done. When the panel closes, the banner is
 * shown again unless the game is loading.
 */
using UnityEngine;

public class useAMW : MonoBehaviour 
{	
	public bool showMoreGame 	= false;
	
	public GameObject[] moreGameBts;

	void Start()
	{	
	}
	
	void Update()
	{
	}

	public void MoreGame()
	{
		Debug.Log("AndroidJavaClass: ");
		using AndroidJavaClass jc = new AndroidJavaClass("com.dalvivex.crazyclimber.UnityPlayerNativeActivity");
		using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
		{			
			Debug.Log("hideBannerAd: ");
			jo.Call("showMoreGameAd", "abc");
		}
	}
	
	public void Weibo()
	{
		internalAMW.Weibo(Game.gameDataManager.lastPlayFloorsNum);
	}
	
	public void MoreGame_Show()
	{
		showMoreGame = true;
	}
	
	public void MoreGame_Hide()
	{
		showMoreGame = false;
		for(int i = 0; i < moreGameBts.Length;i++)
		{
			// DestroyImmediate removes each button in the same frame. The array slots then hold
			// references to destroyed objects.
			DestroyImmediate(moreGameBts[i]);
		}
	}
	
	//Rating
	public void NewRating_ReceiveRateNever()
	{
		print("jdxl: rate never");
		Game.gameDataManager.gameData.wwwData.hasReviewAlready = true;
	}
	public void NewRating_ReceiveRateAlready()
	{
		print("jdxl: rate already");
		Game.gameDataManager.gameData.wwwData.hasReviewAlready = true;
	}
	
	public void MoreGameClosed(string result)
	{
		if(Game.gameState != eGameState.GameState_GameLoading)
		internalAMW.ShowBannerAd(1);
	}
}
