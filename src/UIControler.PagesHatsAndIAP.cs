/*
 * Drives the menu side of the UI: it slides main-page buttons off screen, tweens the club,
 * options, achievements, hat, IAP and pause pages into view, and routes back buttons. Each page
 * change checks and then updates Game.gameState. The IAP page records where it was opened from in
 * IAPPage_ID, so the back button and the confirm window can return to that page. Hat ownership
 * lives in the saved per-hat status array: PressHat changes it, UpdateHatTxts redraws the labels,
 * and the data is then saved. Labels and badges switch between layer 8, used when something should
 * show, and layer 10.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class UIControler : MonoBehaviour
{
	public void HideMainPage()
	{
		// Stops every running iTween first, so earlier page-slide tweens cannot keep pulling these
		// buttons while the new tweens run.
		iTween.Stop();
		// The delays below multiply this value by 0.0f, so every delay is zero and all buttons
		// leave together.
		float showMenuDelayTimer = 2.0f;
		
		GameObject _temp;
		// The first four children are null-checked and skipped if absent. The later ones are
		// dereferenced directly and throw if the child is missing.
		if (gameMainPage.transform.FindChild("GetCoin") != null)
        {
			_temp = gameMainPage.transform.FindChild("GetCoin").gameObject;
			
			// Each element is snapped to its resting spot, then tweened 500 scaled units off
			// screen. For example, GetCoin goes from x=260 to x=760, each multiplied by
			// screen_X_Ratio_Pos.
			posX = 260f * screen_X_Ratio_Pos;
			posY = 35f * screen_Y_Ratio_Pos;
			_temp.transform.position = new Vector3(posX, posY, _temp.transform.position.z);
			posX = 760f * screen_X_Ratio_Pos;
			iTween.MoveTo(_temp, iTween.Hash("position", new Vector3(posX, posY, _temp.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));
        }
        
		if (gameMainPage.transform.FindChild("MoreGames") != null)
        {
			_temp = gameMainPage.transform.FindChild("MoreGames").gameObject;
			
			posX = 235f * screen_X_Ratio_Pos;
			posY = 66f * screen_Y_Ratio_Pos;
			_temp.transform.position = new Vector3(posX, posY, _temp.transform.position.z);
			posX = 735f * screen_X_Ratio_Pos;
			iTween.MoveTo(_temp, iTween.Hash("position", new Vector3(posX, posY, _temp.transform.position.z), "time", 0.3f * Time.timeScale, "delay", showMenuDelayTimer * 0.0f * Time.timeScale, "easetype", iTween.EaseType.linear));
        }
        
		if (gameMainPage.transform.FindChild("mainPageLogo") != null)
        {
			_temp = gameMainPage.transform.FindChild("mainPageLogo").gameObject;
			// The logos keep x=0 and leave upward, from y=280 to y=780 scaled.
			posY = 280f * screen_Y_Ratio_Pos;
			_temp.transform.position = new Vector3(0, posY, _temp.transform.position.z);
			posY = 780f * screen_Y_Ratio_Pos;
			iTween.MoveTo(_temp, iTween.Hash("position", new Vector3(0, posY, _temp.transform.position.z), "time", 0.3f * Time.timeScale, "delay", showMenuDelayTimer * 0.0f * Time.timeScale, "easetype", iTween.EaseType.linear));
        }
        
		if (gameMainPage.transform.FindChild("mainPageLogoEng") != null)
        {
			_temp = gameMainPage.transform.FindChild("mainPageLogoEng").gameObject;
			posY = 280f * screen_Y_Ratio_Pos;
			_temp.transform.position = new Vector3(0, posY, _temp.transform.position.z);
			posY = 780f * screen_Y_Ratio_Pos;
			iTween.MoveTo(_temp, iTween.Hash("position", new Vector3(0, posY, _temp.transform.position.z), "time", 0.3f * Time.timeScale, "delay", showMenuDelayTimer * 0.0f * Time.timeScale, "easetype", iTween.EaseType.linear));
        }

        // GameCenter and Options leave to the left in 0.15 s scaled time, half the 0.3 s used by
        // the other buttons.
        _temp = gameMainPage.transform.FindChild("GameCenter").gameObject;
		posX = -131f * screen_X_Ratio_Pos;
		posY = -420f * screen_Y_Ratio_Pos;
        _temp.transform.position = new Vector3(posX, posY, _temp.transform.position.z);
		posX = -631f * screen_X_Ratio_Pos;
        iTween.MoveTo(_temp, iTween.Hash("position", new Vector3(posX, posY, _temp.transform.position.z), "time", 0.15f * Time.timeScale, "delay", showMenuDelayTimer * 0.0f * Time.timeScale, "easetype", iTween.EaseType.linear));

        _temp = gameMainPage.transform.FindChild("Options").gameObject;
		posX = -247f * screen_X_Ratio_Pos;
		posY = -420f * screen_Y_Ratio_Pos;
        _temp.transform.position = new Vector3(posX, posY, _temp.transform.position.z);
		posX = -747f * screen_X_Ratio_Pos;
        iTween.MoveTo(_temp, iTween.Hash("position", new Vector3(posX, posY, _temp.transform.position.z), "time", 0.15f * Time.timeScale, "delay", showMenuDelayTimer * 0.0f * Time.timeScale, "easetype", iTween.EaseType.linear));

        _temp = gameMainPage.transform.FindChild("PlayerAvartar").gameObject;
		posX = -99f * screen_X_Ratio_Pos;
		// Unlike its siblings, the avatar's y is also divided by ScaleRate, and that same y is
		// kept for the whole tween.
		posY = -199f * screen_Y_Ratio_Pos / ScaleRate;
		_temp.transform.position = new Vector3(posX, posY, _temp.transform.position.z);
		posX = -599f * screen_X_Ratio_Pos;
		iTween.MoveTo(_temp, iTween.Hash("position", new Vector3(posX, posY, _temp.transform.position.z), "time", 0.3f * Time.timeScale, "delay", showMenuDelayTimer * 0.0f * Time.timeScale, "easetype", iTween.EaseType.linear));

		_temp = gameMainPage.transform.FindChild("Start").gameObject;
		posX = 177f * screen_X_Ratio_Pos;
		posY = -102f * screen_Y_Ratio_Pos;
        _temp.transform.position = new Vector3(posX, posY, _temp.transform.position.z);
		posX = 677f * screen_X_Ratio_Pos;
        iTween.MoveTo(_temp, iTween.Hash("position", new Vector3(posX, posY, _temp.transform.position.z), "time", 0.3f * Time.timeScale, "delay", showMenuDelayTimer * 0.0f * Time.timeScale, "easetype", iTween.EaseType.linear));

        _temp = gameMainPage.transform.FindChild("Club").gameObject;
		posX = 268f * screen_X_Ratio_Pos;
		posY = -254f * screen_Y_Ratio_Pos;
        _temp.transform.position = new Vector3(posX, posY, _temp.transform.position.z);
		posX = 768f * screen_X_Ratio_Pos;
        iTween.MoveTo(_temp, iTween.Hash("position", new Vector3(posX, posY, _temp.transform.position.z), "time", 0.3f * Time.timeScale, "delay", showMenuDelayTimer * 0.0f * Time.timeScale, "easetype", iTween.EaseType.linear));

        _temp = gameMainPage.transform.FindChild("Achievements").gameObject;
		posX = 258f * screen_X_Ratio_Pos;
		posY = -387f * screen_Y_Ratio_Pos;
        _temp.transform.position = new Vector3(posX, posY, _temp.transform.position.z);
		posX = 758f * screen_X_Ratio_Pos;
        iTween.MoveTo(_temp, iTween.Hash("position", new Vector3(posX, posY, _temp.transform.position.z), "time", 0.3f * Time.timeScale, "delay", showMenuDelayTimer * 0.0f * Time.timeScale, "easetype", iTween.EaseType.linear));
        
	}
	/// <summary>
	/// The tween starts on the coroutine's first step, inside StartCoroutine. The yield only ends
	/// the coroutine.
	/// </summary>
	private IEnumerator ShowClubPage()
    {
		//position
        iTween.MoveTo(gameClubPage, iTween.Hash("position", new Vector3(0, 0, -9020.0f), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));
        yield return null;
    }
    /// <summary>
    /// Sends the club page to (-5, 650) scaled at z -9000, the same parking spot the options and
    /// IAP pages use.
    /// </summary>
    private IEnumerator HideClubPage()
    {
        //position
		posX = -5f * screen_X_Ratio_Pos;
		posY = 650f * screen_Y_Ratio_Pos;
        iTween.MoveTo(gameClubPage, iTween.Hash("position", new Vector3(posX, posY, -9000.0f), "time", 0.3 * Time.timeScale, "easetype", iTween.EaseType.linear));
        yield return null;
    }

    // OnPressedOptions
    public void OnPressedOptions()
    {
        Game.audioManager.PlayButtonPressedMusic();
		// Tutorial_Init runs on every press, even when the state check below rejects the press.
		Tutorial_Init();
        if (Game.gameState == eGameState.GameState_ShowMainPage)
        {
			Game.audioManager.Init();
			internalAMW.ShowBannerAd(1);
			GameObject temp;
			// The About Us page is set to layer 10 before the whole options page is activated,
			// while the sky background is switched on explicitly.
			temp = gameOptionsPage.transform.FindChild("AboutUsPage")						.gameObject;temp.layer = 10;
			temp = gameOptionsPage.transform.FindChild("UiSkyBlueBackGround")				.gameObject;
			temp.SetActiveRecursively(true);
            gameOptionsPage.SetActiveRecursively(true);
            HideMainPage();

            // The state changes before the slide-in starts, so presses during the tween already
            // see the options state.
            Game.gameState = eGameState.GameState_ShowOptionsPage;

			posX = -48f * screen_X_Ratio_Pos;
			posY = -357f * screen_Y_Ratio_Pos;
			// Places the arrow marker in local space at (-48, -357) scaled. The achievements page
			// puts its own marker at x=-20.
			gameOptionsPage.transform.FindChild("JianTou").transform.localPosition = new Vector3(posX, posY, -6.0f);

            StartCoroutine(ShowOptionsPage());
        }
    }
    private IEnumerator ShowOptionsPage()
    {
        //position
        iTween.MoveTo(gameOptionsPage, iTween.Hash("position", new Vector3(0, 0, -9002.0f), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));
        yield return null;
    }
    private IEnumerator HideOptionsPage()
    {
        //position
		posX = -5f * screen_X_Ratio_Pos;
		posY = 650f * screen_Y_Ratio_Pos;
        iTween.MoveTo(gameOptionsPage, iTween.Hash("position", new Vector3(posX, posY, -9000.0f), "time", 0.3 * Time.timeScale, "easetype", iTween.EaseType.linear));
        yield return null;
    }

    // OnPressedAchievements
    public void OnPressedAchievements()
    {
        Game.audioManager.PlayButtonPressedMusic();
        if (Game.gameState == eGameState.GameState_ShowMainPage)
        {
			internalAMW.ShowBannerAd(1);
            HideMainPage();
            // Achievement data is filled in before the view is refreshed, and both happen before
            // the page becomes active.
            SetAchievementData();
			UpdateAchieveView();
            Game.gameState = eGameState.GameState_ShowAchievementsPage;
			
			posX = -20f * screen_X_Ratio_Pos;
			posY = -357f * screen_Y_Ratio_Pos;
			gameChengJiuAndChengJiPage.transform.FindChild("JianTou").transform.localPosition = new Vector3(posX, posY, -6.0f);
			
			// Activating recursively switches on both sub-pages. The next line turns the
			// GameChengJiuPage subtree back off, so only GameChengJiPage shows at first.
			gameChengJiuAndChengJiPage.SetActiveRecursively(true);
			gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiuPage").gameObject.SetActiveRecursively(false);
            StartCoroutine(ShowAchievementsPage());
        }
    }
    private IEnumerator ShowAchievementsPage()
    {
        //position
		posY = 800f * screen_Y_Ratio_Pos;
        // Parks the page 800 scaled units above the screen and zeroes both sub-pages' local
        // offsets, then tweens the page down to the origin.
        gameChengJiuAndChengJiPage.transform.position = new Vector3(0, posY, -9015.0f);
        gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiPage").localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiuPage").localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		iTween.MoveTo(gameChengJiuAndChengJiPage, iTween.Hash("position", new Vector3(0, 0, -9015.0f), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));
        yield return null;
    }
	/////***************************************///
	public void Press_hat_0()
    {
        // These wrappers take no arguments and pass a fixed hat index to PressHat.
        PressHat(0);
	}
	public void Press_hat_1()
    {
        PressHat(1);
	}
	public void Press_hat_2()
    {
        PressHat(2);
	}
	public void Press_hat_3()
    {
        PressHat(3);
	}
	public void Press_hat_4()
    {
        PressHat(4);
	}
	public void Press_hat_5()
    {
        PressHat(5);
	}
	public void PressHat(int index)
    {
        // Dispatches on the stored status of this hat: unpurchased, owned but not worn, or worn.
        switch (Game.gameDataManager.gameData.touKuiStatus.hatStatus[index])
        {
            case (int)CHARCONFIG.CHAR_UNPURCHASED://buy
                // BuyHat decides whether the purchase succeeds. On success the hat is worn at
                // once. On failure the IAP page opens with id 2, so its back button returns to the
                // hat page.
                if (Game.gameDataManager.gameData.touKuiStatus.BuyHat(index))
                {
                    EquipHat(index);
                }
                else
                {
					OnPressedIAPPage(2);
                }
                break;
            case (int)CHARCONFIG.CHAR_PURCHASED_OFF://equip
                EquipHat(index);
                break;
            case (int)CHARCONFIG.CHAR_EQUIPED_ON://already equipped
                break;
        }
        // Whatever the branch, labels are redrawn and game data saved, even when nothing changed.
        UpdateHatTxts();
        Game.gameDataManager.Save();
    }
    public bool EquipHat(int index)
    {
        // Marks the chosen hat as worn and demotes any other worn hat to owned, so at most one hat
        // among the first txt_hats.Length entries is worn. The method always returns false, and
        // PressHat ignores the result.
        for (int i = 0; i < txt_hats.Length; i++)
        {
            if (i == index)
            {
                Game.gameDataManager.gameData.touKuiStatus.hatStatus[i] = (int)CHARCONFIG.CHAR_EQUIPED_ON;
            }
            else
            {
                if (Game.gameDataManager.gameData.touKuiStatus.hatStatus[i] == (int)CHARCONFIG.CHAR_EQUIPED_ON)
                {
                    Game.gameDataManager.gameData.touKuiStatus.hatStatus[i] = (int)CHARCONFIG.CHAR_PURCHASED_OFF;
                }
            }
        }
        return false;
    }
    public bool UnequipHat(int index)
    {
        // Sets the given index to owned-but-not-worn, whatever its previous status. An index
        // outside txt_hats.Length changes nothing. The method always returns false.
        for (int i = 0; i < txt_hats.Length; i++)
        {
            if (i == index)
            {
                Game.gameDataManager.gameData.touKuiStatus.hatStatus[i] = (int)CHARCONFIG.CHAR_PURCHASED_OFF;
            }
        }
        return false;
    }
    public void UpdateHatTxts()
    {
        // The three status checks exclude each other, so each hat gets exactly one label and one
        // price-badge layer.
        for (int i = 0; i < txt_hats.Length; i++)
        {
            if (Game.gameDataManager.gameData.touKuiStatus.hatStatus[i] == (int)CHARCONFIG.CHAR_UNPURCHASED)
            {
                txt_hats[i].Text = ConstantData.languageList[LanguageIndex.DianJiGouMai].text[(int)Game.systemLanguage];//buy
				
				// The price badge is looked up under hats/Mover/c{i}/TotalCoins. Both the badge
				// and its first child are moved, because the child is what carries the visible
				// text.
				Transform c = hatPage.transform.FindChild("hats/Mover/c" + i + "/TotalCoins");
				if(c != null)
				{
					c.gameObject.layer = 8;c.GetChild(0).gameObject.layer = 8;
					UIButton btn = (UIButton)c.GetComponent("UIButton");
					if(btn != null)
						btn.Text = ConstantData.hatDingZhiNeedCoins[i - 1].ToString();
				}
            }
			if (Game.gameDataManager.gameData.touKuiStatus.hatStatus[i] == (int)CHARCONFIG.CHAR_PURCHASED_OFF)
			{
				// This label reads a fixed languageList entry, picked by the current system
				// language like the others.
				txt_hats[i].Text = ConstantData.languageList[77].text[(int)Game.systemLanguage];//equip
				
				Transform c = hatPage.transform.FindChild("hats/Mover/c" + i + "/TotalCoins");
				if(c != null)
				{
					c.gameObject.layer = 10;c.GetChild(0).gameObject.layer = 10;
				}
			}
            if (Game.gameDataManager.gameData.touKuiStatus.hatStatus[i] == (int)CHARCONFIG.CHAR_EQUIPED_ON)
            {
                txt_hats[i].Text = ConstantData.languageList[LanguageIndex.ZhengZaiShiYong].text[(int)Game.systemLanguage];//done
				
				Transform c = hatPage.transform.FindChild("hats/Mover/c" + i + "/TotalCoins");
				if(c != null)
				{
					c.gameObject.layer = 10;c.GetChild(0).gameObject.layer = 10;
				}
            }
            
        }
        // Refreshes the shop coin count after the hat labels, because a purchase may have changed
        // the balance.
        UpdateShopTotalCoinsNum();
    }
    public void OnPressedHatBackBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        internalAMW.ShowBannerAd(1);
        // There is no state check here. The hat page is always closed and the club page restored.
        hatPage.SetActiveRecursively(false);
		gameClubPage.SetActiveRecursively(true);
		Game.gameState = eGameState.GameState_ShowClubPage;
    }
	////     IAPConfirmWindow
	public void IAPWindow_Confirm()
	{
        Game.audioManager.PlayButtonPressedMusic();
		// When the IAP page was opened from the reborn prompt (id 3), the reborn countdown
		// restarts at its full length.
		if(IAPPage_ID == 3)
		{
			UIReborn_Time = ConstantData.RebornOrNotWindowTime;
		}
        // The back navigation runs first, so the originating page is reactivated before the
        // processing overlay and windows below are torn down.
        OnPressedIAPBackBtn();

		IAPProcessing_bg.layer = 10;
		// Disabling the overlay's collider stops it catching touches once purchase processing
		// ends, and the store buttons get their colliders back.
		IAPProcessing_bg.collider.enabled = false;
		storekit.SetButtonCollider(true);
		// A reborn is used up and the run restarted only while the confirm window is still active
		// and Game.uiController.rebornFlag is set. The flag is cleared afterwards either way.
		if((IAPConfirmWindow.active) && (Game.uiController.rebornFlag))
		{
			Game.gameDataManager.Reborn_Use();
			Game.uiController.RebornRestar();
		}
		Game.uiController.rebornFlag = false;
		IAPConfirmWindow.SetActiveRecursively(false);
		IAPConfirmWindowFail.SetActiveRecursively(false);
	}
	public int CalculateStoreNumSub(SpriteText txt)
	{
		// A price label on layer 10 counts as hidden and never adds to the badge.
		if(txt.gameObject.layer == 10)
			return 0;
		
		// Parses the label text as the item price. Non-numeric text makes Convert.ToInt32 throw.
		// For example, with 500 coins a label reading 300 returns 1 and one reading 800 returns 0.
		int iValue = Convert.ToInt32(txt.Text);
		if (Game.gameDataManager.gameData.scatteredData.currentTotalCoins >= iValue)
		{
			return 1;
		}
		return 0;
	}
	
	public void CalculateStoreNum()
	{
		int storeNumValue = 0;
		// The club page is switched on for the count and always switched off at the end, so it
		// ends inactive whatever its state before.
		gameClubPage.SetActiveRecursively(true);
		//large coin
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/DaJinBiItem/CoinsNum/control_text") != null)
		{
			// Each of the eight shop items adds 0 or 1, so the total ranges from 0 to 8 and counts
			// the items the player can afford now.
			storeNumValue += CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/DaJinBiItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		//hat
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/MaoZiItem/CoinsNum/control_text") != null)
		{
			storeNumValue += CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/MaoZiItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		//custom hat
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/TouKuiDingZhiItem/CoinsNum/control_text") != null)
		{
			storeNumValue += CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/TouKuiDingZhiItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		//Magnet
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/CiTieItem/CoinsNum/control_text") != null)
		{
			storeNumValue += CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/CiTieItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		//firework
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/HuoJianBeiBaoItem/CoinsNum/control_text") != null)
		{
			storeNumValue += CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/HuoJianBeiBaoItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		//stone
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/JieZuXianDengItem/CoinsNum/control_text") != null)
		{
			storeNumValue += CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/JieZuXianDengItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		//water
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/PingBuQingYunItem/CoinsNum/control_text") != null)
		{
			storeNumValue += CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/PingBuQingYunItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		//change character
		if(gameClubPage.transform.FindChild("GameClubScrollList/Mover/JueSeYiZuItem/CoinsNum/control_text") != null)
		{
			storeNumValue += CalculateStoreNumSub(gameClubPage.transform.FindChild("GameClubScrollList/Mover/JueSeYiZuItem/CoinsNum/control_text").GetComponent<SpriteText>());
		}
		// With at least one affordable item, every badge shows the count on layer 8. On the
		// game-over side the shop button flashes instead of restart. Otherwise the shop button
		// flashes instead of start.
		if(storeNumValue > 0)
		{
			for(int i = 0 ; i < storeNumText.Length ; i++)
			{
				if(storeNumText[i] != null)
				{
					storeNumText[i].Text = storeNumValue.ToString();
					storeNumText[i].gameObject.layer = 8;
					storeNumText[i].transform.GetChild(0).gameObject.layer = 8;
				}
			}
			
			// The game-over page is used while the reborn prompt is showing or when
			// ClubIsForGameover is set. Otherwise the main page is used.
			if(Game.gameState == eGameState.GameState_ShowRebornOrNotPage || ClubIsForGameover)
			{
				SetFlash(false, gameOverPage.transform.FindChild("RestartButton/txt").gameObject);
				SetFlash(true, gameOverPage.transform.FindChild("ShangDianButton/txt").gameObject);
			}else
			{
				SetFlash(false, gameMainPage.transform.FindChild("Start/txt").gameObject);
				SetFlash(true, gameMainPage.transform.FindChild("Club/txt").gameObject);
			}
		}
		else
		{
			// With nothing affordable, the badges drop to layer 10 and the flashing returns from
			// the shop button to start or restart.
			for(int i = 0 ; i < storeNumText.Length ; i++)
			{
				if(storeNumText[i] != null)
				{
					storeNumText[i].gameObject.layer = 10;
					storeNumText[i].transform.GetChild(0).gameObject.layer = 10;
				}
			}
			
			if(Game.gameState == eGameState.GameState_ShowRebornOrNotPage || ClubIsForGameover)
			{
				SetFlash(true, gameOverPage.transform.FindChild("RestartButton/txt").gameObject);
				SetFlash(false, gameOverPage.transform.FindChild("ShangDianButton/txt").gameObject);
			}else
			{
				SetFlash(true, gameMainPage.transform.FindChild("Start/txt").gameObject);
				SetFlash(false, gameMainPage.transform.FindChild("Club/txt").gameObject);
			}
		}

        //final..
		gameClubPage.SetActiveRecursively(false);
	}
	
    public void OnPressedHatPage()
    {
        Game.audioManager.PlayButtonPressedMusic();
		
        // The hat page opens only when the hat item level is at least 1 and the club page is the
        // current screen. Otherwise the press does nothing beyond the sound.
        int maoZiLevel = Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel;
		if(maoZiLevel >= 1)
		{
			Game.audioManager.PlayButtonPressedMusic();
			if (Game.gameState == eGameState.GameState_ShowClubPage)
			{
				
				// Labels are refreshed before the page is activated, so it never shows stale
				// statuses.
				UpdateHatTxts();
				internalAMW.ShowBannerAd(1);
				gameClubPage.SetActiveRecursively(false);
				hatPage.SetActiveRecursively(true);
				Game.gameState = eGameState.GameState_ShowHatPage;
				
				// The page's own coin label is set straight from the saved total, separate from
				// UpdateShopTotalCoinsNum.
				UIButton txt_TotalCoins = (UIButton)hatPage.transform.FindChild("TotalCoins").GetComponent("UIButton");
				txt_TotalCoins.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
				StartCoroutine(ShowHatPage());
			}
		}
    }
	private IEnumerator ShowHatPage()
	{
		iTween.MoveTo(hatPage, iTween.Hash("position", new Vector3(0, 0, -9002.0f), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));
		yield return null;
	}

	public void OnPressedIAPPage(int id)
    {
		// The id selects where the back button returns: 1 for the club page, 2 for the hat page, 3
		// for the reborn prompt.
		IAPPage_ID = id;
        Game.audioManager.PlayButtonPressedMusic();
		storekit.SetButtonCollider(true);
		//last page already deactive
		if (Game.gameState == eGameState.GameState_ShowClubPage)
		{
			gameClubPage.SetActiveRecursively(false);
		}
		if (Game.gameState == eGameState.GameState_ShowHatPage)
		{
			hatPage.SetActiveRecursively(false);
		}
		
		internalAMW.ShowBannerAd(1);
        IAPPage.SetActiveRecursively(true);
		// Both confirm windows are reset, so a result left over from an earlier purchase does not
		// show.
		IAPConfirmWindow.SetActiveRecursively(false);
		IAPConfirmWindowFail.SetActiveRecursively(false);
        Game.gameState = eGameState.GameState_ShowIAPPage;
		
		UIButton txt_TotalCoins = (UIButton)IAPPage.transform.FindChild("TotalCoins").GetComponent("UIButton");
		txt_TotalCoins.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
		
		// Parks the page 600 scaled units to the left, keeping its z. ShowIAPPage then slides it
		// to x=0.
		posX = -600f * screen_X_Ratio_Pos;
		IAPPage.transform.position = new Vector3(posX, 0, IAPPage.transform.position.z);
		StartCoroutine(ShowIAPPage());
    }
	/// <summary>
	/// Unlike OnPressedIAPPage, this entry hides no other page, shows no banner and leaves the
	/// confirm windows as they are. Hiding the reborn prompt is left to the caller.
	/// </summary>
	public void OnPressedIAPPage_ForReborn()
    {
		IAPPage_ID = 3;
		storekit.SetButtonCollider(true);
		Game.audioManager.PlayButtonPressedMusic();
		IAPPage.SetActiveRecursively(true);
        Game.gameState = eGameState.GameState_ShowIAPPage;
		UIButton txt_TotalCoins = (UIButton)IAPPage.transform.FindChild("TotalCoins").GetComponent("UIButton");
		txt_TotalCoins.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
		posX = -600f * screen_X_Ratio_Pos;
		IAPPage.transform.position = new Vector3(posX, 0, IAPPage.transform.position.z);
		StartCoroutine(ShowIAPPage());
	}
	private IEnumerator ShowIAPPage()
	{
		// The slide starts before store authentication is requested, so both begin in the same
		// frame.
		iTween.MoveTo(IAPPage, iTween.Hash("position", new Vector3(0, 0, IAPPage.transform.position.z), "time", 0.2f * Time.timeScale, "easetype", iTween.EaseType.linear));
		useStoreKit.Authentication();		//authentication first
		yield return null;
	}
    public void OnPressedIAPBackBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        // Acts only while the IAP page is current. An unknown IAPPage_ID leaves the IAP page up
        // and the state unchanged.
        if (Game.gameState == eGameState.GameState_ShowIAPPage)
        {
			switch (IAPPage_ID)
			{
				case 1:
					IAPPage.SetActiveRecursively(false);
					gameClubPage.SetActiveRecursively(true);
					Game.gameState = eGameState.GameState_ShowClubPage;
					break;
				case 2:
					IAPPage.SetActiveRecursively(false);
					hatPage.SetActiveRecursively(true);
					Game.gameState = eGameState.GameState_ShowHatPage;
					break;
				case 3:
					// Clearing rebornFlag lets RebornTimeUpdate resume the countdown on the reborn
					// prompt.
					rebornFlag = false;
					IAPPage.SetActiveRecursively(false);
					rebornPage.SetActiveRecursively(true);
					Game.gameState = eGameState.GameState_ShowRebornOrNotPage;
					// FangNu gets the help1_* texts. YiZu, NinJa and XingXing get help2_*. Any
					// other character name leaves the help texts as they were.
					if (Game.gameDataManager.currentCharacter.name == "FangNu")
					{
						SetHelpText(rebornPage.transform.FindChild("help1_0"), true);
						SetHelpText(rebornPage.transform.FindChild("help1_2"), true);
						SetHelpText(rebornPage.transform.FindChild("help1_3"), true);
						SetHelpText(rebornPage.transform.FindChild("help2_0"), false);
						SetHelpText(rebornPage.transform.FindChild("help2_2"), false);
						SetHelpText(rebornPage.transform.FindChild("help2_3"), false);
					}
					else if (Game.gameDataManager.currentCharacter.name == "YiZu")
					{
						SetHelpText(rebornPage.transform.FindChild("help2_0"), true);
						SetHelpText(rebornPage.transform.FindChild("help2_2"), true);
						SetHelpText(rebornPage.transform.FindChild("help2_3"), true);
						SetHelpText(rebornPage.transform.FindChild("help1_0"), false);
						SetHelpText(rebornPage.transform.FindChild("help1_2"), false);
						SetHelpText(rebornPage.transform.FindChild("help1_3"), false);
					}
					else if (Game.gameDataManager.currentCharacter.name == "NinJa")
					{
						SetHelpText(rebornPage.transform.FindChild("help2_0"), true);
						SetHelpText(rebornPage.transform.FindChild("help2_2"), true);
						SetHelpText(rebornPage.transform.FindChild("help2_3"), true);
						SetHelpText(rebornPage.transform.FindChild("help1_0"), false);
						SetHelpText(rebornPage.transform.FindChild("help1_2"), false);
						SetHelpText(rebornPage.transform.FindChild("help1_3"), false);
					}
					else if (Game.gameDataManager.currentCharacter.name == "XingXing")
					{
						SetHelpText(rebornPage.transform.FindChild("help2_0"), true);
						SetHelpText(rebornPage.transform.FindChild("help2_2"), true);
						SetHelpText(rebornPage.transform.FindChild("help2_3"), true);
						SetHelpText(rebornPage.transform.FindChild("help1_0"), false);
						SetHelpText(rebornPage.transform.FindChild("help1_2"), false);
						SetHelpText(rebornPage.transform.FindChild("help1_3"), false);
					}
					break;
				default:
					break;
			}
        }
    }
	public void RebornTimeUpdate()
	{
		// The countdown is frozen while rebornFlag is set, for example during a reborn purchase.
		if(rebornFlag)
			return;
		
		if(Game.gameState == eGameState.GameState_ShowRebornOrNotPage)
        {
			if (UIReborn_Time > 0.0f)
			{
				UIReborn_Time -= Time.deltaTime;
				if (UIReborn_Time > 0.0f)
				{
					// Adding one before truncating shows a rounded-up second count. For example,
					// 2.3 s left shows 3, and 0.4 s shows 1.
					int seconds = (int)(UIReborn_Time + 1f);
					txt_rebornTime.Text = seconds.ToString();
				}
				else
				{
					// The frame that crosses zero shows zero on both labels. The game-over step
					// waits for the next call.
					txt_rebornTime.Text = "0";
					txt_rebornTime2.Text = "00";
				}
			}
			else if(UIReborn_Time > -50.0f)
			{
				// The -100 sentinel drops below the -50 guard, so GameOver fires only once per
				// countdown until UIReborn_Time is reset.
				UIReborn_Time = -100.0f;
				rebornPage.SetActiveRecursively(false);
				GameOver();
				pauseButton.SetActiveRecursively(true);
			}
		}
	}
	
    private IEnumerator HideIAPPage()
    {
        yield return new WaitForSeconds(0f * Time.timeScale);
        //position
		posX = -5f * screen_X_Ratio_Pos;
		posY = 650f * screen_Y_Ratio_Pos;
        // Sends the IAP page to the same parking spot used for the club and options pages.
        iTween.MoveTo(IAPPage, iTween.Hash("position", new Vector3(posX, posY, -9000.0f), "time", 0.3 * Time.timeScale, "easetype", iTween.EaseType.linear));
    }

    private IEnumerator HideAchievementsPage()
    {
        yield return new WaitForSeconds(0f * Time.timeScale);
        //position
		posY = 1100f * screen_Y_Ratio_Pos;
        // Tweens the page up to 1100 scaled units. The main page is reactivated at once, without
        // waiting for the tween to finish.
        iTween.MoveTo(gameChengJiuAndChengJiPage, iTween.Hash("position", new Vector3(0, posY, -9015.0f), "time", 0.3 * Time.timeScale, "easetype", iTween.EaseType.linear));
		
		gameMainPage.SetActiveRecursively(true);
    }

    // OnPressedPause
    public void OnPressedPause()
    {
		// The button pauses only during play, countdown or invincibility. Pause itself also
		// accepts the reborn prompt state, for callers other than this button.
		if (Game.gameState == eGameState.GameState_Gaming || Game.gameState == eGameState.GameState_CountDownTimer || Game.gameState == eGameState.GameState_Invincible)
		{
        	Game.audioManager.PlayButtonPressedMusic();
	        Pause();
		}
    }
	public void Pause()
	{
		if (Game.gameState == eGameState.GameState_Gaming ||
			Game.gameState == eGameState.GameState_CountDownTimer || 
			Game.gameState == eGameState.GameState_ShowRebornOrNotPage || 
			Game.gameState == eGameState.GameState_Invincible)
        {
            Game.audioManager.PauseFlyMusic();
			internalAMW.ShowBannerAd(1);
            Game.gameState = eGameState.GameState_ShowPausePage;
            // A tiny non-zero time scale all but freezes the game. Tween times multiplied by
            // Time.timeScale shrink with it, so the pause page's 0.3 s slide lasts 0.3 × 0.000001
            // s.
            Time.timeScale = 0.000001f;
            SetPausePageText();
            StartCoroutine(ShowPausePage());
			// The pause button's renderer is hidden while the pause page shows. Coins are
			// refreshed and data saved, so a quit from the pause page keeps progress.
			pause.renderer.enabled = false;
			UpdateShopTotalCoinsNum();
			Game.gameDataManager.Save();
        }
	}
	
    private IEnumerator ShowPausePage()
    {
        pausePage.SetActiveRecursively(true);
		//position
		posY = 800f * screen_Y_Ratio_Pos;
        // Places the page 800 scaled units above the screen, then tweens it down. When the tween
        // completes, iTween calls MovePausePageComplete on this object.
        pausePage.transform.position = new Vector3(0, posY, -9002f);
        iTween.MoveTo(pausePage, iTween.Hash("position", new Vector3(0, 0, -9002.0f), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear, "onComplete", "MovePausePageComplete", "onCompleteTarget", this.gameObject));
        yield return null;
    }
}
