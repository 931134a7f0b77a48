/*
 * Slides the main-menu elements on and off screen with iTween, routes the pause, club and back
 * buttons, and hides a timed task panel. The show methods snap each element to an off-screen start
 * and tween it 500 scaled units to its resting spot; hiding runs the same paths in reverse. All of
 * them share the posX and posY fields as scratch values. In the two show methods, the Achievements
 * tween's completion calls MoveGameMainPageComplete, which switches the VirtualHider collider off
 * again. Game.gameState decides which page the back button hides and whether pause may toggle.
 */
using UnityEngine;

public partial class UIControler : MonoBehaviour 
{
	/// <summary>
	/// Called each frame. Once isTaskPageShowing is set, it keeps the task panel up for three
	/// seconds of game time and then slides it off to the left.
	/// </summary>
	void UpdateTaskPage()
	{
		if(isTaskPageShowing)
		{
			// Time.deltaTime is scaled, so while OnPause holds timeScale at 0 this timer stops.
			// The panel then stays up for the whole pause.
			taskPageShowTime += Time.deltaTime;
			// The timer resets to 0 rather than subtracting 3, so any overshoot is dropped. At 60
			// fps the panel slides out after about 180 frames.
			if(taskPageShowTime >= 3)
			{
				isTaskPageShowing = false;
				taskPageShowTime = 0;
				// The target x is scaled by screen_X_Ratio_Pos, like every position in this file,
				// so layouts are written in one reference space. For example, -294 at a ratio of 1
				// lands at -294.
				posX = -294*screen_X_Ratio_Pos; 	
				iTween.MoveTo(taskPage.gameObject,new Vector3(posX,0,0),0.75f);	
				
				
				// With no task, the JianTou child is put back at its resting offset (27, -161
				// scaled) before its parent is deactivated. It is therefore in place the next time
				// it is shown.
				if(!taskData.hasTask)
				{		
					posX = 27*screen_X_Ratio_Pos; 
					posY = -161*screen_Y_Ratio_Pos;
					tiShiRulerAndJianTou.transform.FindChild("JianTou").localPosition = new Vector3(posX,posY,0);
					tiShiRulerAndJianTou.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Toggles pause unless the game-over page is up. The button sound plays even in that case,
	/// because it comes before the state check.
	/// </summary>
	public void OnPause()
	{
        Game.audioManager.PlayButtonPressedMusic();

        if (Game.gameState == eGameState.GameState_ShowGameOverPage)
        {
            return;
        }

        // isPause is a bool, so exactly one of the two blocks below runs. Setting timeScale to 0
        // freezes everything driven by scaled time, including the UpdateTaskPage timer.
        isPause = !isPause;

        if (isPause == true)
        {
            Time.timeScale = 0.0f;
            Game.gameState = eGameState.GameState_ShowPausePage;
        }
        if (isPause == false)
        {      
            Time.timeScale = 1f;
            Game.gameState = eGameState.GameState_Gaming;
        }
	}	
	
	
	/// <summary>
	/// Opens the club page only from the main page. The scroll-list reset at the end runs on every
	/// press, whatever the state.
	/// </summary>
	public void OnPressedClub()
	{	
        Game.audioManager.PlayButtonPressedMusic();
		
        if (Game.gameState == eGameState.GameState_ShowMainPage)
        {
            // Clears ClubIsForGameover, which marks this entry as coming from the main menu.
            ClubIsForGameover = false;
			
			internalAMW.ShowBannerAd(1);
			
            // The main page is hidden and the club page activated before its coins and the shop
            // total are refreshed. That way the values are current before the ShowClubPage
            // coroutine animates the page in.
            HideMainPage();

            gameClubPage.SetActiveRecursively(true);

            UpdateJueSeCoins();

            // The state changes before the coroutine starts, so a second press while the page
            // animates in fails the check above and only resets the scroll.
            Game.gameState = eGameState.GameState_ShowClubPage;
			
			UpdateShopTotalCoinsNum();
						
            StartCoroutine(ShowClubPage());
            
			internalAMW.sendFlurryLog("enter_shop");
        }
	
    	// Returns the club list to the top each time. The FindChild guard makes this a no-op if
    	// the list child is absent.
    	if (gameClubPage.transform.FindChild("GameClubScrollList") != null)
    	{
    			UIScrollList mGameClubScroll = (UIScrollList)gameClubPage.transform.FindChild("GameClubScrollList").GetComponent (typeof(UIScrollList));
    			mGameClubScroll.ScrollPosition = 0.0f;
    	}	
    }
	
	/// <summary>
	/// Always animates the main page back in, calls the banner, recalculates the store and plays
	/// the sound, all before looking at the state. In a state other than the four below, the main
	/// page still animates in but gameState is left unchanged.
	/// </summary>
	public void OnPressedBack()
	{	
		// ShowMainPageNow calls iTween.Stop() first, so it runs before the hide coroutines below
		// start any tweens of their own.
		ShowMainPageNow();	
		
		internalAMW.ShowBannerAd(0);
		
        CalculateStoreNum();

        Game.audioManager.PlayButtonPressedMusic();

        // Each branch hides the page that matches the current state, then sets the state to the
        // main page.
        if (Game.gameState == eGameState.GameState_ShowClubPage)
        {
            StartCoroutine(HideClubPage());

            Game.gameState = eGameState.GameState_ShowMainPage;
        }
        else if (Game.gameState == eGameState.GameState_ShowOptionsPage)
        {
            StartCoroutine(HideOptionsPage());

            Game.gameState = eGameState.GameState_ShowMainPage;
        }
        else if (Game.gameState == eGameState.GameState_ShowAchievementsPage)
        {
            StartCoroutine(HideAchievementsPage());

            Game.gameState = eGameState.GameState_ShowMainPage;
        }
		else if (Game.gameState == eGameState 	.GameState_ShowIAPPage)
        {
            StartCoroutine(HideIAPPage());

            Game.gameState = eGameState.GameState_ShowMainPage;
        }
	}
	
	/// <summary>
	/// Shows the main page at once, with no stagger. Every element snaps to its off-screen start
	/// and tweens 500 scaled units inward at the same moment.
	/// </summary>
	public void ShowMainPageNow()
	{	
		
		// Stops every running iTween, so a half-finished show or hide can't fight the new tweens
		// on the same objects.
		iTween.Stop();		

		// Stays enabled until MoveGameMainPageComplete runs at the end of the Achievements tween.
		gameMainPage.transform.FindChild("VirtualHider").collider.enabled = true;

        // GetCoin, MoreGames and both logos are optional children and are skipped when absent.
        if (gameMainPage.transform.FindChild("GetCoin") != null)
        {
		GameObject getCoin = gameMainPage.transform.FindChild("GetCoin").gameObject;	
		
		posX = 760*screen_X_Ratio_Pos; 
		posY = 35*screen_Y_Ratio_Pos;		
		getCoin.transform.position = new Vector3(posX, posY, getCoin.transform.position.z);
		
		posX = 260*screen_X_Ratio_Pos; 
		posY = 35*screen_Y_Ratio_Pos;
		// Durations are multiplied by the current Time.timeScale. At 1 the move takes 0.3 s, at
		// 0.5 it takes 0.15 s, and at 0 it becomes zero.
		iTween.MoveTo(getCoin, iTween.Hash("position", new Vector3(posX, posY, getCoin.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));	
        }
		
        if (gameMainPage.transform.FindChild("MoreGames") != null)
        {
		GameObject moreGames = gameMainPage.transform.FindChild("MoreGames").gameObject;	
				
		posX = 735*screen_X_Ratio_Pos; 
		posY = 66*screen_Y_Ratio_Pos;		
		moreGames.transform.position = new Vector3(posX, posY, moreGames.transform.position.z);
				
		posX = 235*screen_X_Ratio_Pos; 
		posY = 66*screen_Y_Ratio_Pos;
		iTween.MoveTo(moreGames, iTween.Hash("position", new Vector3(posX, posY, moreGames.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));
        }            
		
        if (gameMainPage.transform.FindChild("mainPageLogo") != null)
        {
		GameObject mainPageLogo = gameMainPage.transform.FindChild("mainPageLogo").gameObject;	
				
		posY = 780*screen_Y_Ratio_Pos;		
		mainPageLogo.transform.position = new Vector3(0, posY, mainPageLogo.transform.position.z);
				
		posY = 280*screen_Y_Ratio_Pos;
		iTween.MoveTo(mainPageLogo, iTween.Hash("position", new Vector3(0, posY, mainPageLogo.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));
        }	
		
        if (gameMainPage.transform.FindChild("mainPageLogoEng") != null)
        {
		GameObject mainPageLogoEng = gameMainPage.transform.FindChild("mainPageLogoEng").gameObject;	
				
		posY = 780*screen_Y_Ratio_Pos;		
		mainPageLogoEng.transform.position = new Vector3(0, posY, mainPageLogoEng.transform.position.z);
				
		posY = 280*screen_Y_Ratio_Pos;
		iTween.MoveTo(mainPageLogoEng, iTween.Hash("position", new Vector3(0 , posY, mainPageLogoEng.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));
        }	
		

			// GameCenter, Options, PlayerAvartar, Start, Club and Achievements have no null check,
			// so they must exist as children of gameMainPage.
			GameObject gameCenter = gameMainPage.transform.FindChild("GameCenter").gameObject;	
				
			posX = -631*screen_X_Ratio_Pos; 
			posY = -420*screen_Y_Ratio_Pos;		
			gameCenter.transform.position = new Vector3(posX, posY, gameCenter.transform.position.z);
				
			posX = -131*screen_X_Ratio_Pos; 
			posY = -420*screen_Y_Ratio_Pos;
		// GameCenter and Options move in 0.15 s, half the time of the other elements.
		iTween.MoveTo(gameCenter, iTween.Hash("position", new Vector3(posX, posY, gameCenter.transform.position.z), "time", 0.15f * Time.timeScale, "easetype", iTween.EaseType.linear));

		GameObject options = gameMainPage.transform.FindChild("Options").gameObject;
		
			posX = -747*screen_X_Ratio_Pos; 
			posY = -420*screen_Y_Ratio_Pos;		
		options.transform.position = new Vector3(posX, posY, options.transform.position.z);
		
			posX = -247*screen_X_Ratio_Pos; 
			posY = -420*screen_Y_Ratio_Pos;
		iTween.MoveTo(options, iTween.Hash("position", new Vector3(posX, posY, options.transform.position.z), "time", 0.15f * Time.timeScale, "easetype", iTween.EaseType.linear));     
		
		GameObject playerAvatar = gameMainPage.transform.FindChild("PlayerAvartar").gameObject;	
			
			posX = -599*screen_X_Ratio_Pos; 
			// The avatar's y is divided by ScaleRate as well as the ratio. For example, with both
			// at 1 and ScaleRate 2, posY is -99.5.
			posY = -199*screen_Y_Ratio_Pos / ScaleRate;		
		playerAvatar.transform.position = new Vector3(posX, posY, playerAvatar.transform.position.z);
		
		// Only these four character names get a tween; any other name leaves the avatar parked at
		// its off-screen start x of -599. FangNu stops at x -99 and the others at -150.
		if (Game.gameDataManager.currentCharacter.name == "FangNu")
		{	
			posX = -99*screen_X_Ratio_Pos;
			iTween.MoveTo(playerAvatar, iTween.Hash("position", new Vector3(posX, posY, playerAvatar.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));	
		}
		else if (Game.gameDataManager.currentCharacter.name == "YiZu")
		{	
			posX = -150*screen_X_Ratio_Pos;
			iTween.MoveTo(playerAvatar, iTween.Hash("position", new Vector3(posX, posY, playerAvatar.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));	
		}
		else if (Game.gameDataManager.currentCharacter.name == "NinJa")
		{	
			
			posX = -150*screen_X_Ratio_Pos;
			// The 40 is subtracted after scaling, so it is in raw units, and this avatar also
			// moves 40 units down while sliding in.
			iTween.MoveTo(playerAvatar, iTween.Hash("position", new Vector3(posX, posY-40, playerAvatar.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));	
		}
		else if (Game.gameDataManager.currentCharacter.name == "XingXing")
		{	
			posX = -150*screen_X_Ratio_Pos;
			iTween.MoveTo(playerAvatar, iTween.Hash("position", new Vector3(posX, posY-40, playerAvatar.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));	
		}
		
		GameObject start = gameMainPage.transform.FindChild("Start").gameObject;		
			
			posX = 657*screen_X_Ratio_Pos; 
			posY = -102*screen_Y_Ratio_Pos;		
		start.transform.position = new Vector3(posX, posY, start.transform.position.z);
			
			posX = 157*screen_X_Ratio_Pos; 
		iTween.MoveTo(start, iTween.Hash("position", new Vector3(posX, posY, start.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));

		GameObject club = gameMainPage.transform.FindChild("Club").gameObject;
		
			posX = 748*screen_X_Ratio_Pos ; 
			posY = -254*screen_Y_Ratio_Pos;     	   
			club.transform.position = new Vector3(posX, posY, club.transform.position.z);
			
			posX = 248*screen_X_Ratio_Pos; 
		iTween.MoveTo(club, iTween.Hash("position", new Vector3(posX, posY, club.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));

		GameObject achievements = gameMainPage.transform.FindChild("Achievements").gameObject;
		
			posX = 738*screen_X_Ratio_Pos; 
			posY = -387*screen_Y_Ratio_Pos;		
        achievements.transform.position = new Vector3(posX, posY, achievements.transform.position.z);
		
			posX = 238*screen_X_Ratio_Pos;
		// Achievements is the last tween started and, at 0.3 s, one of the longest, so its
		// onComplete marks the end of the whole animation. The callback is found by its name
		// string, so renaming MoveGameMainPageComplete would silently break it.
		iTween.MoveTo(achievements, iTween.Hash("position", new Vector3(posX, posY, achievements.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear, "onComplete", "MoveGameMainPageComplete", "onCompleteTarget", gameObject));		  
		
	}
	
	/// <summary>
	/// Same layout and paths as ShowMainPageNow, but the elements arrive in a stagger. Each one
	/// snaps to its start at once, so elements with a delay wait off-screen until it passes.
	/// </summary>
	public void ShowMainPage() 
	{
		iTween.Stop();		
		
		// Base for the delays. At timeScale 1 the delays are: logo 0, MoreGames and Club 0.2 s,
		// avatar and Achievements 0.4 s, GameCenter 0.6 s, Options 0.8 s. GetCoin, Start and the
		// English logo have none.
		float AnimationTime = 2;

		gameMainPage.transform.FindChild("VirtualHider").collider.enabled = true;
		
        if (gameMainPage.transform.FindChild("GetCoin") != null)
        {
		GameObject getCoin = gameMainPage.transform.FindChild("GetCoin").gameObject;	
		
		posX = 760*screen_X_Ratio_Pos; 
		posY = 35*screen_Y_Ratio_Pos;		
		getCoin.transform.position = new Vector3(posX, posY, getCoin.transform.position.z);
		
		posX = 260*screen_X_Ratio_Pos; 
		posY = 35*screen_Y_Ratio_Pos;
		iTween.MoveTo(getCoin, iTween.Hash("position", new Vector3(posX, posY, getCoin.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));	
        }
		
        if (gameMainPage.transform.FindChild("MoreGames") != null)
        {
		GameObject moreGames = gameMainPage.transform.FindChild("MoreGames").gameObject;	
				
		posX = 735*screen_X_Ratio_Pos; 
		posY = 66*screen_Y_Ratio_Pos;		
		moreGames.transform.position = new Vector3(posX, posY, moreGames.transform.position.z);
				
		posX = 235*screen_X_Ratio_Pos; 
		posY = 66*screen_Y_Ratio_Pos;
		// Like the durations, each delay is scaled by Time.timeScale. 2 × 0.1 × 1 gives 0.2 s.
		iTween.MoveTo(moreGames, iTween.Hash("position", new Vector3(posX, posY, moreGames.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear, "delay", AnimationTime*0.1f * Time.timeScale));
        }         
		
        if (gameMainPage.transform.FindChild("mainPageLogo") != null)
        {
		GameObject mainPageLogo = gameMainPage.transform.FindChild("mainPageLogo").gameObject;	
				
		posY = 780*screen_Y_Ratio_Pos;		
		mainPageLogo.transform.position = new Vector3(0, posY, mainPageLogo.transform.position.z);
				
		posY = 280*screen_Y_Ratio_Pos;
		iTween.MoveTo(mainPageLogo, iTween.Hash("position", new Vector3(0 , posY, mainPageLogo.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear, "delay", AnimationTime*0f * Time.timeScale));
        }	
		if (gameMainPage.transform.FindChild("mainPageLogoEng") != null)
        {
		GameObject mainPageLogoEng = gameMainPage.transform.FindChild("mainPageLogoEng").gameObject;	
				
		posY = 780*screen_Y_Ratio_Pos;		
		mainPageLogoEng.transform.position = new Vector3(0, posY, mainPageLogoEng.transform.position.z);
				
		posY = 280*screen_Y_Ratio_Pos;
		iTween.MoveTo(mainPageLogoEng, iTween.Hash("position", new Vector3(0 , posY, mainPageLogoEng.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));
        }	
		

			GameObject gameCenter = gameMainPage.transform.FindChild("GameCenter").gameObject;	
				
			posX = -631*screen_X_Ratio_Pos; 
			posY = -420*screen_Y_Ratio_Pos;		
			gameCenter.transform.position = new Vector3(posX, posY, gameCenter.transform.position.z);
				
			posX = -131*screen_X_Ratio_Pos; 
			posY = -420*screen_Y_Ratio_Pos;
		// GameCenter ends at 0.6 + 0.15 = 0.75 s.
		iTween.MoveTo(gameCenter, iTween.Hash("position", new Vector3(posX, posY, gameCenter.transform.position.z), "time", 0.15f * Time.timeScale, "easetype", iTween.EaseType.linear, "delay", AnimationTime*0.3f * Time.timeScale));

		GameObject options = gameMainPage.transform.FindChild("Options").gameObject;	
		
			posX = -747*screen_X_Ratio_Pos; 
			posY = -420*screen_Y_Ratio_Pos;		
		options.transform.position = new Vector3(posX, posY, options.transform.position.z);
		
			posX = -247*screen_X_Ratio_Pos; 
			posY = -420*screen_Y_Ratio_Pos;
		// Options ends at 0.8 + 0.15 = 0.95 s, the last element to arrive.
		iTween.MoveTo(options, iTween.Hash("position", new Vector3(posX, posY, options.transform.position.z), "time", 0.15f * Time.timeScale, "easetype", iTween.EaseType.linear, "delay", AnimationTime*0.4f * Time.timeScale));     
		
		GameObject playerAvatar = gameMainPage.transform.FindChild("PlayerAvartar").gameObject;	
			
			posX = -599*screen_X_Ratio_Pos; 
			posY = -199*screen_Y_Ratio_Pos / ScaleRate;		
		playerAvatar.transform.position = new Vector3(posX, posY, playerAvatar.transform.position.z);		
		
		if (Game.gameDataManager.currentCharacter.name == "FangNu")
		{	
			posX = -99*screen_X_Ratio_Pos;
			// The avatar starts moving at 0.4 s and, for these four names, settles at 0.7 s.
			iTween.MoveTo(playerAvatar, iTween.Hash("position", new Vector3(posX, posY, playerAvatar.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear, "delay", AnimationTime*0.2f * Time.timeScale));	
		}
		else if (Game.gameDataManager.currentCharacter.name == "YiZu")
		{	
			posX = -150*screen_X_Ratio_Pos;
			iTween.MoveTo(playerAvatar, iTween.Hash("position", new Vector3(posX, posY, playerAvatar.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear, "delay", AnimationTime*0.2f * Time.timeScale));	
		}
		
		else if (Game.gameDataManager.currentCharacter.name == "NinJa")
		{	
			posX = -150*screen_X_Ratio_Pos;
			iTween.MoveTo(playerAvatar, iTween.Hash("position", new Vector3(posX, posY-40, playerAvatar.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear, "delay", AnimationTime*0.2f * Time.timeScale));	
		}
		else if  (Game.gameDataManager.currentCharacter.name == "XingXing")
		{	
			posX = -150*screen_X_Ratio_Pos;
			iTween.MoveTo(playerAvatar, iTween.Hash("position", new Vector3(posX, posY-40, playerAvatar.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear, "delay", AnimationTime*0.2f * Time.timeScale));	
		}
		
		GameObject start = gameMainPage.transform.FindChild("Start").gameObject;		
		
			posX = 657*screen_X_Ratio_Pos; 
			posY = -102*screen_Y_Ratio_Pos;		
		start.transform.position = new Vector3(posX, posY, start.transform.position.z);
			
			posX = 157*screen_X_Ratio_Pos; 
		iTween.MoveTo(start, iTween.Hash("position", new Vector3(posX, posY, start.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));

		GameObject club = gameMainPage.transform.FindChild("Club").gameObject;
		
			posX = 748*screen_X_Ratio_Pos; 
			posY = -254*screen_Y_Ratio_Pos;     	   
			club.transform.position = new Vector3(posX, posY, club.transform.position.z);
			
			posX = 248*screen_X_Ratio_Pos; 
		iTween.MoveTo(club, iTween.Hash("position", new Vector3(posX, posY, club.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear, "delay", AnimationTime*0.1f * Time.timeScale));

		GameObject achievements = gameMainPage.transform.FindChild("Achievements").gameObject;
		
			posX = 738*screen_X_Ratio_Pos; 
			posY = -387*screen_Y_Ratio_Pos;		
        achievements.transform.position = new Vector3(posX, posY, achievements.transform.position.z);
		
			posX = 238*screen_X_Ratio_Pos;
		// Achievements finishes at 0.4 + 0.3 = 0.7 s, so MoveGameMainPageComplete fires before
		// GameCenter (0.75 s) and Options (0.95 s) have arrived.
		iTween.MoveTo(achievements, iTween.Hash("position", new Vector3(posX, posY, achievements.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear, "onComplete", "MoveGameMainPageComplete", "onCompleteTarget", gameObject, "delay", AnimationTime*0.2f * Time.timeScale));		
		
		
	}
	
	/// <summary>
	/// Called by iTween when the Achievements tween ends in either show method.
	/// </summary>
	public void MoveGameMainPageComplete()
	{		
		// Turns off the collider that the show methods enabled.
		gameMainPage.transform.FindChild("VirtualHider").collider.enabled = false;
		
		// Calls SaveNewMessage only when HaveNewMessage reports one.
		if (Game.gameDataManager.HaveNewMessage())
		{
			Game.gameDataManager.SaveNewMessage();
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Reverses the show paths. Each element snaps to its on-screen spot and tweens 500 scaled
	/// units outward, all at once, with no onComplete and no change to VirtualHider.
	/// </summary>
	public void HideMainPageNow()
	{
				
		// Stops all running tweens first, so a show still in progress is cut off before the
		// reverse moves begin.
		iTween.Stop();
		
		
        // The optional children are checked for null here too; the rest below are not.
        if (gameMainPage.transform.FindChild("GetCoin") != null)
        {
		GameObject getCoin = gameMainPage.transform.FindChild("GetCoin").gameObject;	
		
		posX = 260*screen_X_Ratio_Pos; 
		posY = 35*screen_Y_Ratio_Pos;		
		getCoin.transform.position = new Vector3(posX, posY, getCoin.transform.position.z);
		
		posX = 760*screen_X_Ratio_Pos; 
		iTween.MoveTo(getCoin, iTween.Hash("position", new Vector3(posX, posY, getCoin.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));	
        }
		
        if (gameMainPage.transform.FindChild("MoreGames") != null)
        {
		GameObject moreGames = gameMainPage.transform.FindChild("MoreGames").gameObject;	
				
		posX = 235*screen_X_Ratio_Pos; 
		posY = 66*screen_Y_Ratio_Pos;		
		moreGames.transform.position = new Vector3(posX, posY, moreGames.transform.position.z);
				
		posX = 735*screen_X_Ratio_Pos; 
		iTween.MoveTo(moreGames, iTween.Hash("position", new Vector3(posX, posY, moreGames.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));
        }         
		
        if (gameMainPage.transform.FindChild("mainPageLogo") != null)
        {
		GameObject mainPageLogo = gameMainPage.transform.FindChild("mainPageLogo").gameObject;	
				
		posY = 280*screen_Y_Ratio_Pos;		
		mainPageLogo.transform.position = new Vector3(0 , posY, mainPageLogo.transform.position.z);
				
		posY = 780*screen_Y_Ratio_Pos;
		iTween.MoveTo(mainPageLogo, iTween.Hash("position", new Vector3(0, posY, mainPageLogo.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));
        }	
		
        if (gameMainPage.transform.FindChild("mainPageLogoEng") != null)
        {
		GameObject mainPageLogoEng = gameMainPage.transform.FindChild("mainPageLogoEng").gameObject;	
				
		posY = 280*screen_Y_Ratio_Pos;		
		mainPageLogoEng.transform.position = new Vector3(0, posY, mainPageLogoEng.transform.position.z);
				
		posY = 780*screen_Y_Ratio_Pos;
		iTween.MoveTo(mainPageLogoEng, iTween.Hash("position", new Vector3(0, posY, mainPageLogoEng.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));
        }	
		
		GameObject gameCenter = gameMainPage.transform.FindChild("GameCenter").gameObject;	
				
			posX = -131*screen_X_Ratio_Pos; 
			posY = -420*screen_Y_Ratio_Pos;		
		gameCenter.transform.position = new Vector3(posX, posY, gameCenter.transform.position.z);
								
			posX = -631*screen_X_Ratio_Pos; 
		iTween.MoveTo(gameCenter, iTween.Hash("position", new Vector3(posX, posY, gameCenter.transform.position.z), "time", 0.15f * Time.timeScale, "easetype", iTween.EaseType.linear));

		GameObject options = gameMainPage.transform.FindChild("Options").gameObject;	
		
			posX = -247*screen_X_Ratio_Pos; 
			posY = -420*screen_Y_Ratio_Pos;		
		options.transform.position = new Vector3(posX, posY, options.transform.position.z);
		
			posX = -747*screen_X_Ratio_Pos; 
		iTween.MoveTo(options, iTween.Hash("position", new Vector3(posX, posY, options.transform.position.z), "time", 0.15f * Time.timeScale, "easetype", iTween.EaseType.linear));       
		
		GameObject playerAvatar = gameMainPage.transform.FindChild("PlayerAvartar").gameObject;	
		
			// The avatar always starts at -99 here, whatever the character, so the other
			// characters jump to that x before sliding out. Its y is divided by ScaleRate, as in
			// the show methods.
			posX = -99*screen_X_Ratio_Pos; 
			posY = -199*screen_Y_Ratio_Pos / ScaleRate;		
		playerAvatar.transform.position = new Vector3(posX, posY, playerAvatar.transform.position.z);
		
			posX = -599*screen_X_Ratio_Pos; 
		iTween.MoveTo(playerAvatar, iTween.Hash("position", new Vector3(posX, posY, playerAvatar.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));

		GameObject start = gameMainPage.transform.FindChild("Start").gameObject;		
		
			// Start, Club and Achievements snap to x values 20 units right of where the show
			// methods leave them (177 against 157, 268 against 248, 258 against 238). They then
			// move 500 units further out.
			posX = 177*screen_X_Ratio_Pos; 
			posY = -102*screen_Y_Ratio_Pos;		
		start.transform.position = new Vector3(posX, posY, start.transform.position.z);
			
			posX = 677*screen_X_Ratio_Pos; 
		iTween.MoveTo(start, iTween.Hash("position", new Vector3(posX, posY, start.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));

		GameObject club = gameMainPage.transform.FindChild("Club").gameObject;
		
			posX = 268*screen_X_Ratio_Pos ; 
			posY = -254*screen_Y_Ratio_Pos;     	   
			club.transform.position = new Vector3(posX, posY, club.transform.position.z);
			
			posX = 768*screen_X_Ratio_Pos; 
		iTween.MoveTo(club, iTween.Hash("position", new Vector3(posX, posY, club.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));

		GameObject achievements = gameMainPage.transform.FindChild("Achievements").gameObject;
		
			posX = 258*screen_X_Ratio_Pos; 
			posY = -387*screen_Y_Ratio_Pos;		
        achievements.transform.position = new Vector3(posX, posY, achievements.transform.position.z);
		
			posX = 758*screen_X_Ratio_Pos;
		// Without an onComplete, nothing is called when this tween ends.
		iTween.MoveTo(achievements, iTween.Hash("position", new Vector3(posX, posY, achievements.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));
	}
}
