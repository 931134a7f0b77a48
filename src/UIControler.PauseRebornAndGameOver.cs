/*
 * Drives the end-of-run and pause-menu flow: the reborn offer, the game-over page, the
 * restart/quit warning dialog, the club and options pages, and one item upgrade. RebornOrGameOver
 * opens the reborn offer from a playing state. Reborn either spends coins through Reborn_Use or
 * routes to a purchase page, and Reborn_Close falls through to GameOver, which records the run,
 * fills the page and slides it in. Most handlers first check Game.gameState and then set the next
 * state, so that enum decides which button presses take effect. Pages move by iTween over times
 * scaled by Time.timeScale, and several moves finish through onComplete callbacks named by string,
 * which must stay methods on this gameObject.
 */
using UnityEngine;
using System.Collections;

public partial class UIControler : MonoBehaviour
{
    void MovePausePageComplete()
    {
        // Each of the three buttons' colliders is switched off and then on again, so all three end
        // enabled once the pause page has finished moving.
        pausePage.transform.FindChild("MainPageButton").collider.enabled = false;
        pausePage.transform.FindChild("RestartButton").collider.enabled = false;
        pausePage.transform.FindChild("ContinueButton").collider.enabled = false;
        pausePage.transform.FindChild("MainPageButton").collider.enabled = true;
        pausePage.transform.FindChild("RestartButton").collider.enabled = true;
        pausePage.transform.FindChild("ContinueButton").collider.enabled = true;

        // Removing the camera's iTween component ends any tween still running on the main camera.
        iTween camItween = (iTween)Camera.mainCamera.gameObject.GetComponent("iTween");
        if (camItween != null) DestroyObject(camItween);
    }
    /// <summary>
    /// As a coroutine, the body up to the yield runs at once when started, so the page and
    /// background are already inactive when StartCoroutine returns.
    /// </summary>
    IEnumerator HidePausePage()
    {        
        pausePage.SetActiveRecursively(false);
        backGround.active = false;
        yield return null;
    }
    private void ShowMainMenu()
    {
        // Moves the background to z -9000 over 0.3 seconds scaled by the current timeScale.
        iTween.MoveTo(backGround, new Vector3(0, 0, -9000), 0.3f * Time.timeScale);
    }

    public void SetHelpText(Transform tran, bool show)
    {
        // A null transform is ignored, so help children missing from a page are simply skipped.
        if (tran != null) tran.gameObject.active = show;
    }

    /// <summary>
    /// Acts only while the run is in the Gaming or Invincible state; in any other state the call
    /// does nothing, so a second call after the page is up cannot reopen it.
    /// </summary>
    public void RebornOrGameOver()
    {
        if (Game.gameState == eGameState.GameState_Gaming || 
            Game.gameState == eGameState.GameState_Invincible)
        {
            SpriteText txt = rebornPage.transform.FindChild("LouCengTiShi_Reborn/LouCengNum").GetComponent<SpriteText>();
            txt.Text = Game.gameDataManager.lastPlayFloorsNum.ToString();

            // The countdown for the offer window starts from ConstantData.RebornOrNotWindowTime;
            // RebornRestar later sets it to -100.
            UIReborn_Time = ConstantData.RebornOrNotWindowTime;
            Game.gameState = eGameState.GameState_ShowRebornOrNotPage;
            // The coin button and its Text child go to layer 10 here and back to layer 8 in
            // RebornRestar.
            Game.uiController.coinNumBtn.layer = 10;
            Game.uiController.coinNumBtn.transform.FindChild("Text").gameObject.layer = 10;
            if (rebornPage.active == false)
            {
                rebornPage.SetActiveRecursively(true);
            }
            if (pauseButton.active == true)
            {
                pauseButton.SetActiveRecursively(false);
            }

            // FangNu shows the help1 set and hides help2; YiZu, NinJa and XingXing show help2 and
            // hide help1. A character with any other name leaves both sets as they were.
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

//Set txt
            UIButton uibtn;
            // Three labels: coins from the last run, the saved coin total, and the reborn price
            // from Get_RebornCost.
            uibtn = (UIButton)rebornPage.transform.FindChild("TotalCoins_current").GetComponent("UIButton");
            uibtn.Text = Game.gameDataManager.lastPlayCoinsNum.ToString();
            uibtn = (UIButton)rebornPage.transform.FindChild("TotalCoins").GetComponent("UIButton");
            uibtn.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
            uibtn = (UIButton)rebornPage.transform.FindChild("TotalCoins_Reborn").GetComponent("UIButton");
            uibtn.Text = Game.gameDataManager.Get_RebornCost().ToString();


            //Move
            posY = -700 * screen_Y_Ratio_Pos;
            // The page is placed below the screen first so the tween always starts from the same
            // spot, then slides up to -178 scaled by screen_Y_Ratio_Pos.
            rebornPage.transform.position = new Vector3(0, posY, -9002);

            posY = -178 * screen_Y_Ratio_Pos;
            iTween.MoveTo(rebornPage, iTween.Hash("position", new Vector3(0.0f, posY, rebornPage.transform.position.z), "time", 0.3f * Time.timeScale, "easetype", iTween.EaseType.linear));
            
        }
    }
    /// <summary>
    /// Declining the offer only counts while the offer page state is current; it hides the page and
    /// runs the full GameOver path.
    /// </summary>
    public void Reborn_Close()
    {
        if (Game.gameState == eGameState.GameState_ShowRebornOrNotPage)
        {
            rebornPage.SetActiveRecursively(false);
            GameOver();
        }
    }
    /// <summary>
    /// Reborn_Use decides the outcome: true continues the run through RebornRestar, false starts
    /// the coin purchase flow.
    /// </summary>
    public void Reborn()
    {
        if (Game.gameState == eGameState.GameState_ShowRebornOrNotPage)
        {
            bool result = Game.gameDataManager.Reborn_Use();
            if (result == true)
            {
                internalAMW.sendFlurryLog("reborn_success");

                RebornRestar();
            }
            else
            {
                internalAMW.sendFlurryLog("reborn_no_coin");
				
                int gouma = 0;

                // Rounds the reborn price up to the smallest tier that covers it, e.g. a price of
                // 5000 gives 13500 and 90000 gives 100000. A price above 150000 leaves the value
                // at 0.
                if (Game.gameDataManager.Get_RebornCost() <= 3500)
                {
                    gouma = 3500;
                }
                else if (Game.gameDataManager.Get_RebornCost() <= 13500)
                {
                    gouma = 13500;
                }
                else if (Game.gameDataManager.Get_RebornCost() <= 80000)
                {
                    gouma = 80000;
                }
                else if (Game.gameDataManager.Get_RebornCost() <= 100000)
                {
                    gouma = 100000;
                }
                else if (Game.gameDataManager.Get_RebornCost() <= 150000)
                {
                    gouma = 150000;
                }

                // The shortfall is price minus saved coins, e.g. price 5000 with 1200 coins gives
                // 3800.
                int buquenum = Game.gameDataManager.Get_RebornCost() - Game.gameDataManager.gameData.scatteredData.currentTotalCoins;
                internalStoreKit.RebornBuy(gouma, buquenum);
                // rebornFlag is set before the purchase page opens.
                rebornFlag = true;

                OnPressedIAPPage_ForReborn();
            }
        }
	}
    /// <summary>
    /// Undoes the offer's setup: the coin button goes back to layer 8, the offer countdown is
    /// parked at -100, the pause button returns and timeScale goes back to 1 before Rope_Reborn
    /// puts the player back.
    /// </summary>
    public void RebornRestar()
    {
        Game.uiController.coinNumBtn.layer = 8;
        Game.uiController.coinNumBtn.transform.FindChild("Text").gameObject.layer = 8;
        UIReborn_Time = -100;

        pauseButton.SetActiveRecursively(true);
        Time.timeScale = 1;
        Game.playerController.Rope_Reborn();
        rebornPage.SetActiveRecursively(false);

        // Both the per-run reborn count, later sent with the game-over log, and chongWanNum go up
        // by one on each successful reborn.
        Game.gameDataManager.rebornTimesInLastGame++;
        Game.gameDataManager.chongWanNum++;
        internalFlurry.Flurry_Reborn(Game.playerController.wallSectionBelong.sectionId, Game.gameDataManager.GetFloorsRangeText(), Game.infiniteWallManager.whichFloorData);
        internalAMW.ShowBannerAd(0);
    }

    /// <summary>
    /// Returns true only when a rating prompt has been scheduled. Nothing is counted once
    /// hasReviewAlready is true.
    /// </summary>
    public bool GameOver_ReviewLogic()
    {
        if (Game.gameDataManager.gameData.wwwData.hasReviewAlready == false)
        {
            // Only runs that passed more than reviewFloor floors add to the count, but the trigger
            // check below runs on every call.
            if (Game.gameDataManager.lastPlayFloorsNum > ConstantData.reviewFloor)
            {
                Game.gameDataManager.gameData.wwwData.playTimesForReview++;
            }
            // With reviewTriggerNum 3, the third qualifying run resets the count to 0 and
            // schedules ShowNewReview after reviewDelay seconds.
            if (Game.gameDataManager.gameData.wwwData.playTimesForReview >= ConstantData.reviewTriggerNum)
            {
                Game.gameDataManager.gameData.wwwData.playTimesForReview = 0;
                // Invoke finds the method by name, so ShowNewReview must keep that exact name.
                Invoke("ShowNewReview", ConstantData.reviewDelay);
                return true;
            }
        }
        return false;
    }

    public void ShowNewReview()
    {
        internalAMW.ShowRateWindow();
    }

	/// <summary>
	/// Counts calls and shows the ad when the count has reached flurry_Interval. With an interval
	/// of 2 the count goes 0, 1, 2, and the third call shows the ad and resets to 0, so an ad comes
	/// every interval plus one calls.
	/// </summary>
	public void FlurryAd_logic() {
		if(Game.gameDataManager.gameData.wwwData.playTimesForFlurryAd>=Game.gameDataManager.gameData.wwwRecord.flurry_Interval) {
			Game.gameDataManager.gameData.wwwData.playTimesForFlurryAd=0;
			Game.flurryAd.ShowAd();
		} else {
			Game.gameDataManager.gameData.wwwData.playTimesForFlurryAd++;
		}

	}
    /// <summary>
    /// Order matters: the last section id is stored before Flurry_GameOver reads it, and the page
    /// is filled by SetGameOverPageText before the coroutine slides it in.
    /// </summary>
    public void GameOver()
    {
		bool reviewing = GameOver_ReviewLogic();
        gameOverPage.SetActiveRecursively(true);

        // Each newrecord child is checked for null, so a page without some of them still works;
        // their renderers are set both ways so a marker left from an earlier record is hidden
        // again.
        if (Game.gameDataManager.BreakRecord())
        {
            if (gameOverPage.transform.FindChild("newrecord_0") != null)
            {
                gameOverPage.transform.FindChild("newrecord_0").renderer.enabled = true;
            }
            if (gameOverPage.transform.FindChild("newrecord_2") != null)
            {
                gameOverPage.transform.FindChild("newrecord_2").renderer.enabled = true;
            }
            if (gameOverPage.transform.FindChild("newrecord_3") != null)
            {
                gameOverPage.transform.FindChild("newrecord_3").renderer.enabled = true;
            }
        }
        else
        {
            if (gameOverPage.transform.FindChild("newrecord_0") != null)
            {
                gameOverPage.transform.FindChild("newrecord_0").renderer.enabled = false;
            }
            if (gameOverPage.transform.FindChild("newrecord_2") != null)
            {
                gameOverPage.transform.FindChild("newrecord_2").renderer.enabled = false;
            }
            if (gameOverPage.transform.FindChild("newrecord_3") != null)
            {
                gameOverPage.transform.FindChild("newrecord_3").renderer.enabled = false;
            }
        }
        CalculateStoreNum();

        // The reborn page is hidden here too, so GameOver works whether it came from Reborn_Close
        // or straight from play.
        rebornPage.SetActiveRecursively(false);
        Game.gameState = eGameState.GameState_ShowGameOverPage;

        // -1 marks a run that ended while the player belonged to no wall section.
        if (Game.playerController.wallSectionBelong == null)
        {
            Game.gameDataManager.lastPlaySectionID = -1;
        }
        else
        {
            Game.gameDataManager.lastPlaySectionID = Game.playerController.wallSectionBelong.sectionId;
        }

        UpdateShopTotalCoinsNum();

        Game.gameDataManager.UpdateLifeTimeData();

        UpdateAchieveView();


        SetGameOverPageText();
        StartCoroutine(ShowGameOverPage());

        internalFlurry.Flurry_GameOver(Game.gameDataManager.lastPlayCoinsNum,
            Game.gameDataManager.lastPlayTime,
            Game.gameDataManager.lastPlaySectionID,
            Game.gameDataManager.rebornTimesInLastGame,
            Game.gameDataManager.GetFloorsRangeText(),
            Game.infiniteWallManager.whichFloorData);

        // Score, coins and floors of the last run are reported together once per game over.
        Gamecenter_control.Report(Game.gameDataManager.lastPlayScore, Game.gameDataManager.lastPlayCoinsNum, Game.gameDataManager.lastPlayFloorsNum);
    }

    IEnumerator ShowGameOverPage()
    {
        iTween.MoveTo(gameOverPage,
                        iTween.Hash("position", new Vector3(0, 0, -9002),
                                    "time", 0.3 * Time.timeScale,
                                    "easetype", iTween.EaseType.linear));
        // In a Unity coroutine, yielding a plain value such as 10 waits one frame, not ten, before
        // the full-screen ad check.
        yield return 10;

        //到game over的时候，决定是否弹全屏插屏广告

        if (internalAMW.NeedShowFullAd() == true)
        {
            internalAMW.ShowBannerAd(0);
            internalAMW.ShowPelnevioFullAd();
        }

    }

    /// <summary>
    /// Resuming only works from the pause page; it moves to the countdown state instead of straight
    /// back to play.
    /// </summary>
    public void OnPressedResume()
    {

        Game.audioManager.PlayButtonPressedMusic();
        if (Game.gameState == eGameState.GameState_ShowPausePage)
        {
            Game.audioManager.UnpauseFlyMusic();
			internalAMW.ShowBannerAd(0);
            backGround.active = false;
            StartCoroutine(HidePausePage());
            Game.gameState = eGameState.GameState_CountDownTimer;
            // realtimeSinceStartup is not affected by Time.timeScale, so the countdown base stays
            // correct even while game time is slowed or stopped.
            pauseBaseTime = Time.realtimeSinceStartup;
            pause.renderer.enabled = true;
            // The countdown starts at 3 seconds, and isPausePretecting is set at the same time.
            countDownTime = 3f;
            Game.playerController.isPausePretecting = true;
            // Clearing the player's command queue drops any input queued while the game was
            // paused.
            Game.playerController.ClearCommandQueue();

        }
    }



    private void SetAchievementData()
    {
        // Fills the stats page from saved single-run and lifetime data; only the highest score
        // goes through InsertComma.
        Transform powerPage = gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiPage");
        SpriteText sptxt;
        sptxt = (SpriteText)powerPage.FindChild("ToppestScore").GetComponent("SpriteText");   
        sptxt.Text = InsertComma(Game.gameDataManager.gameData.singleClimbData.highestScore);

        sptxt = (SpriteText)powerPage.FindChild("HighestFloor").GetComponent("SpriteText");
        sptxt.Text = Game.gameDataManager.gameData.singleClimbData.highestFloor.ToString();

        sptxt = (SpriteText)powerPage.FindChild("MostCoins").GetComponent("SpriteText");
        sptxt.Text = Game.gameDataManager.gameData.singleClimbData.mostCoins.ToString();

        sptxt = (SpriteText)powerPage.FindChild("TotalFloors").GetComponent("SpriteText");
        sptxt.Text = Game.gameDataManager.gameData.lifeTimeData.totalFloorCounts.ToString();

        sptxt = (SpriteText)powerPage.FindChild("TotalGames").GetComponent("SpriteText");
        sptxt.Text = Game.gameDataManager.gameData.lifeTimeData.totalGameCounts.ToString();       

        UIButton uibtn = (UIButton)powerPage.FindChild("CoinNum").GetComponent("UIButton");
        uibtn.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
    }
    /// <summary>
    /// Maps the last run's floor count onto a percentage by linear interpolation between the paired
    /// table entries. E.g. 275 floors lies in [50,500), giving 30 + (225/450)·60 = 60%. At 100000
    /// or more the result is 100.
    /// </summary>
    int GetYouBeatPercentage()
    {
        float playerFloor = Game.gameDataManager.lastPlayFloorsNum;
        float[] floorList =    new float[7] { 0, 10, 50, 500, 5000, 10000, 100000};
        float[] percentList =  new float[7] { 0, 10, 30, 90,   97,   99,    100 };
        //[10,50)  [10,30)
        //[50,500) [30,90)
        //[500,5000)[90,97)
        //[5000,10000)[97,99)
        //[10000,100000)[99,100)
        if (playerFloor >= floorList[floorList.Length - 1])
        {
            return (int)percentList[percentList.Length - 1];
        }
        else
        {
            // Searches from the top band down, so the first lower bound the floor count meets
            // picks the band. A negative floor count matches no band and yields 0.
            for (int j = floorList.Length - 2; j >= 0; j--)
            {
                if (playerFloor >= floorList[j])
                {
                    float result = ((playerFloor - floorList[j]) / (floorList[j + 1] - floorList[j]));
                    float result2 = percentList[j] + result * (percentList[j + 1] - percentList[j]);
                    // The cast drops the fraction, so 59.9 is shown as 59.
                    return (int)result2;
                }
            }
            return 0;
        }
    }

    private void SetGameOverPageText()
    {
        SpriteText sptxt;
        // Score, floor and coin counters start at "0"; the step fields set below come from the
        // run's totals.
        sptxt = (SpriteText)gameOverPage.transform.FindChild("Score").GetComponent("SpriteText");
        sptxt.Text = "0";

        sptxt = (SpriteText)gameOverPage.transform.FindChild("Floors2").GetComponent("SpriteText");
        sptxt.Text = "0";

        sptxt = (SpriteText)gameOverPage.transform.FindChild("Coins2").GetComponent("SpriteText");
        sptxt.Text = "0";

        sptxt = (SpriteText)gameOverPage.transform.FindChild("MultiplierBackText").GetComponent("SpriteText");
        // The subtraction happens before the string join, so a value of 3 shows "2x".
        sptxt.Text = currentRongYuDianShu - 1 + "x";

        sptxt = (SpriteText)gameOverPage.transform.FindChild("TotalCoins/txt").GetComponent("SpriteText");
        sptxt.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();

        coinStep = Game.gameDataManager.lastPlayCoinsNum / 1;
        floorStep = Game.gameDataManager.lastPlayFloorsNum / 1;
        // Integer division halves the score step, e.g. a score of 7 gives 3.
        scoreStep = Game.gameDataManager.lastPlayScore / 2;

        UpdateYouBeat((SpriteText)gameOverPage.transform.FindChild("YouBeat1").GetComponent("SpriteText"));


    }

    void UpdateYouBeat(SpriteText txt)
    {
        int percentage = GetYouBeatPercentage();
        // In English a 100% result gets a smaller font size; any other result the page's own.
        if (youBeatCharacterSize == 0) youBeatCharacterSize = txt.characterSize;
        txt.SetCharacterSize(youBeatCharacterSize);
        if (percentage == 100 && Game.systemLanguage == eSYSTEMLANGUAGE.English)
        {
            txt.SetCharacterSize(36);
        }
        txt.Text = percentage + "%";
    }

    /// <summary>
    /// Builds the digits from the lowest place upward, adding a comma after every third one, then
    /// reverses the string. E.g. 1234 gives "432,1" and then "1,234". Zero returns "0" at once; a
    /// negative number fails the remaining &gt; 0 test on the first pass and returns an empty
    /// string.
    /// </summary>
    string InsertComma(int x)
    {
        if (x == 0)
        {
            return x.ToString();
        }

        string reversedDigits = string.Empty;
        int bei = 1;
        for (int i = 0; i < 20; i++)
        {
            int remaining = x / bei;
            if (remaining > 0)
            {
                bei *= 10;
                // After bei is multiplied up, (x % bei) / (bei / 10) picks out the digit at the
                // current place, e.g. x = 1234 with bei 100 gives 34 / 10 = 3.
                string zi = ((x % bei) / (bei / 10)).ToString();
                reversedDigits += zi;
                // The check remaining >= 10 stops a leading comma, so 123456 comes out as "123,456"
                // and not ",123,456".
                if ((i % 3 == 2) && remaining >= 10)
                {
                    reversedDigits += ",";
                }
            }
            else
            {
                break;
            }
        }
        string digits = string.Empty;
        for (int i = reversedDigits.Length - 1; i >= 0; i--)
        {
            digits += reversedDigits[i];
        }
        return digits;
    }
    /// <summary>
    /// Shows the current run's score with commas plus floors, coins and saved coin total on the
    /// pause page.
    /// </summary>
    private void SetPausePageText()
    {
        SpriteText sptxt;
        sptxt = (SpriteText)pausePage.transform.FindChild("Score").GetComponent("SpriteText");
        sptxt.Text = InsertComma(Game.gameDataManager.lastPlayScore);

        sptxt = (SpriteText)pausePage.transform.FindChild("Floors2").GetComponent("SpriteText");
        sptxt.Text = Game.gameDataManager.lastPlayFloorsNum.ToString();

        sptxt = (SpriteText)pausePage.transform.FindChild("Coins2").GetComponent("SpriteText");
        sptxt.Text = Game.gameDataManager.lastPlayCoinsNum.ToString();


        UIButton uibtn = (UIButton)pausePage.transform.FindChild("TotalCoins").GetComponent("UIButton");
        uibtn.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();

    }
    /// <summary>
    /// Confirms the warning dialog. The dialog slides off to -680 scaled, and the real work happens
    /// in OnPressedWarningWindowYesComplete once the tween ends.
    /// </summary>
    public void OnPressedWarningWindowYes()
    {
        UpdateShopTotalCoinsNum();
        Game.audioManager.PlayButtonPressedMusic();
        blackPage.gameObject.SetActiveRecursively(false);
        posY = -680 * screen_Y_Ratio_Pos;
        iTween.MoveTo(warningWindow.gameObject,
                        iTween.Hash("position", new Vector3(0, posY, -9300),
                            "time", 0.1f * Time.timeScale,
                            "easetype", iTween.EaseType.linear,
                            "onComplete", "OnPressedWarningWindowYesComplete", "onCompleteTarget", gameObject));
        
    }

    public void OnPressedWarningWindowYesComplete()
    {
        // timeScale is put back to 1 before either Game.Restart or the return to the main page.
        Time.timeScale = 1.0f;
        pauseBaseTime = Time.realtimeSinceStartup;
        MainCamHide(1f);
        internalAMW.ShowBannerAd(0);
        CalculateStoreNum();

        warningWindow.SetActiveRecursively(false);
        StartCoroutine(HidePausePage());
        pause.renderer.enabled = true;
        // isWarningWindowRestart was set by whichever pause button opened the dialog: true
        // restarts the run, false tears down the wall and returns to the main page.
        if (isWarningWindowRestart == true)
        {
            Game.Restart();
        }
        else
        {
            backGround.active = true;
            Game.infiniteWallManager.DestroyAllObjects();
            Game.gameState = eGameState.GameState_ShowMainPage;
            gameMainPage.SetActiveRecursively(true);
            ShowMainPageNow();
        }
        

    }
    /// <summary>
    /// Cancelling slides the dialog away without a completion callback and returns to the pause
    /// page state, so the pause buttons respond again.
    /// </summary>
    public void OnPressedWarningWindowNo()
    {
        Game.audioManager.PlayButtonPressedMusic();
        posY = -680 * screen_Y_Ratio_Pos;
        iTween.MoveTo(warningWindow.gameObject,
                        iTween.Hash("position", new Vector3(0, posY, -9300),
                                    "time", 0.12f * Time.timeScale,
                                    "easetype", iTween.EaseType.linear));
        blackPage.gameObject.SetActiveRecursively(false);
        Game.gameState = eGameState.GameState_ShowPausePage;
    }
    public void OnPressedSet()
    {
        Game.audioManager.PlayButtonPressedMusic();
    }

    public void SetStopMovingReminderTime(int time)
    {
        // Writes the seconds left into the reminder text and marks the reminder as showing.
        stopMovingReminder.Text = time.ToString();
        isStopMovingReminderShowing = true;
    }
    public void HideStopMovingReminderTime()
    {
        stopMovingReminder.Text = string.Empty;
        isStopMovingReminderShowing = false;

        // Hiding the reminder also resets the accumulated time to 0.
        stopMovingAccumulatedTime = 0;
    }
    /// <summary>
    /// ClubIsForGameover records that the club page was opened from game over, so its back button
    /// returns there instead of to the main page.
    /// </summary>
    public void OnPressedGameOverGameClubPageBtn()
    {
       
        if (Game.gameState == eGameState.GameState_ShowGameOverPage)
        {
            ClubIsForGameover = true;
            posY = 1200 * screen_Y_Ratio_Pos;
            iTween.MoveTo(gameOverPage,
                        iTween.Hash("position", new Vector3(0, posY, -9002),
                                    "time", 0.3 * Time.timeScale,
                                    "easetype", iTween.EaseType.linear));
            // The club page is placed below the screen and slides up while the game-over page
            // slides up and away, both over 0.3 seconds scaled.
            posY = -1100 * screen_Y_Ratio_Pos;
            gameClubPage.transform.position = new Vector3(0, posY, -9020);
            iTween.MoveTo(gameClubPage,
                            iTween.Hash("position", new Vector3(0, 0, -9020),
                                        "time", 0.3f * Time.timeScale,
                                        "easetype", iTween.EaseType.linear));
            
            gameClubPage.SetActiveRecursively(true);
            Game.gameState = eGameState.GameState_ShowClubPage;

            UpdateShopTotalCoinsNum();
            int testno;
            testno = 0;
            // The banner here needs all of: ads enabled with testno 2 or 3, a non-desktop device,
            // and ChartBoostIsOn returning true.
            if (SwitchHelper.GetAdvertiseEnabled(out testno) == true)
            {
                if (SystemInfo.deviceType != DeviceType.Desktop)
                    if (testno == 2 || testno == 3)
                    {
                        if (SwitchHelper.ChartBoostIsOn(true) == true)
                        {
                            internalAMW.ShowBannerAd(1);
                        }
                    }
            }
        }
    }
    /// <summary>
    /// The page slides up out of view; resetting timeScale, swapping to the main page and
    /// destroying the wall objects wait for MoveGameOverPageComplete.
    /// </summary>
    public void OnPressedGameOverGameMainPageBtn()
    {
        if (Game.gameState == eGameState.GameState_ShowGameOverPage)
        {
            MainCamHide(1.0f);
            Game.gameState = eGameState.GameState_ShowMainPage;
            ShowMainPageNow();

            internalAMW.ShowBannerAd(0);
			
            CalculateStoreNum();

            posY = 1100 * screen_Y_Ratio_Pos;
            iTween.MoveTo(gameOverPage,
                        iTween.Hash("position", new Vector3(0, posY, -9002),
                                    "time", 0.3 * Time.timeScale,
                                    "easetype", iTween.EaseType.linear, 
                                    "onComplete", "MoveGameOverPageComplete", "onCompleteTarget", gameObject));
        }
    }
    void MoveGameOverPageComplete()
    {
        Time.timeScale = 1.0f;
        gameOverPage.SetActiveRecursively(false);
        gameMainPage.SetActiveRecursively(true);
        backGround.active = true;
        Game.infiniteWallManager.DestroyAllObjects();

    }
    /// <summary>
    /// Restarting from game over resets timeScale and the pause time base before Game.Restart.
    /// </summary>
    public void OnPressedGameOverPageRestartGameBtn()
    {
        if (Game.gameState == eGameState.GameState_ShowGameOverPage)
        {
            Time.timeScale = 1.0f;
            pauseBaseTime = Time.realtimeSinceStartup;
            backGround.active = false;
            gameOverPage.SetActiveRecursively(false);
            Game.Restart();
        }
    }
    
    /// <summary>
    /// Leaves the options page for the main page with no state check, so it acts in any state.
    /// </summary>
    public void OnPressedGameOptionsPageBackBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
		
		internalAMW.ShowBannerAd(0);

        CalculateStoreNum();
        gameOptionsPage.SetActiveRecursively(false);
        Time.timeScale = 1.0f;
        gameMainPage.SetActiveRecursively(true);
        ShowMainPageNow();
        Game.gameState = eGameState.GameState_ShowMainPage;
    }
    public void OnPressedGameOptionsPageSettingsBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        // Switches from About Us back to settings: AboutUsPage goes to layer 10, the arrow slides
        // to x -48 scaled, and the two sub-pages swap. The banner call at the end runs in every
        // state.
        if (Game.gameState == eGameState.GameState_ShowAboutUsPage)
        {
            Game.gameState = eGameState.GameState_ShowOptionsPage;
            gameOptionsPage.transform.FindChild("AboutUsPage").gameObject.layer = 10;
            gameOptionsPage.transform.FindChild("UiSkyBlueBackGround/MiddleFront").gameObject.active = true;

            posX = -48 * screen_X_Ratio_Pos;
            posY =  -357 * screen_Y_Ratio_Pos * ScaleRate;
            iTween.MoveTo(gameOptionsPage.transform.FindChild("JianTou").gameObject, 
                            iTween.Hash("position", new Vector3(posX, posY, -9020),
                                        "easeType", iTween.EaseType.easeOutExpo, 
                                        "time", 0.2f));
			
			gameOptionsPage.transform.FindChild("AboutUsPage").gameObject.SetActiveRecursively(false);
			gameOptionsPage.transform.FindChild("OptionsPage").gameObject.SetActiveRecursively(true);
        }
		ShowBannerAd();
    }
	
	
	
	
	// 显示，隐藏广告调用函数
	// 显示广告的函数 
	public void  ShowBannerAd(){
		AndroidJavaClass jc = new AndroidJavaClass("com.pelneviostudios.crazyclimber.UnityPlayerNativeActivity");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
			jo.Call("showBannerAd","abc");
	}
	// 隐藏广告的函数  
	public void  HideBannerAd(){
		AndroidJavaClass jc = new AndroidJavaClass("com.pelneviostudios.crazyclimber.UnityPlayerNativeActivity");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (jo != null)
			jo.Call("hideBannerAd","abc");
		
	}

    /// <summary>
    /// Mirrors the settings switch: AboutUsPage goes to layer 8, MiddleFront is hidden, and the
    /// arrow slides to x 201 scaled.
    /// </summary>
    public void OnPressedAboutUsBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        if (Game.gameState == eGameState.GameState_ShowOptionsPage)
        {
            Game.gameState = eGameState.GameState_ShowAboutUsPage;
            gameOptionsPage.transform.FindChild("AboutUsPage").gameObject.layer = 8;
            gameOptionsPage.transform.FindChild("UiSkyBlueBackGround/MiddleFront").gameObject.active = false;

            posX = 201 * screen_X_Ratio_Pos;
            posY = -357 * screen_Y_Ratio_Pos * ScaleRate;
            iTween.MoveTo(gameOptionsPage.transform.FindChild("JianTou").gameObject,
                            iTween.Hash("position", new Vector3(posX, posY, -9020),
                                        "easeType", iTween.EaseType.easeOutExpo, 
                                        "time", 0.2f));
            gameOptionsPage.transform.FindChild("OptionsPage").gameObject.SetActiveRecursively(false);
            gameOptionsPage.transform.FindChild("AboutUsPage").gameObject.SetActiveRecursively(true);
        }
 
    }
    
    /// <summary>
    /// Restores normal time, shows the main page and sets the main-page state.
    /// </summary>
    void MoveGameOptionsPageComplete()
    {
        Time.timeScale = 1.0f;
        gameMainPage.SetActiveRecursively(true);
        Game.gameState = eGameState.GameState_ShowMainPage;
    }

    /// <summary>
    /// Opens the warning dialog for a restart. The restart texts go to layer 8 and the quit texts
    /// to layer 10, the reverse of the main-page button, and null entries in either list are
    /// skipped.
    /// </summary>
    public void OnPressedGamePausePageRestartBtn()
    {
        if (Game.gameState != eGameState.GameState_ShowPausePage)
        {
            return;
        }
        Game.audioManager.PlayButtonPressedMusic();

        blackPage.gameObject.SetActiveRecursively(true);
        warningWindow.SetActiveRecursively(true);
        
        posY = 500 * screen_Y_Ratio_Pos;
        // The dialog starts above the screen at 500 scaled and slides to 0 over 0.14 seconds
        // scaled, keeping its own z.
        warningWindow.transform.position = new Vector3(0, posY, warningWindow.transform.position.z);

        isWarningWindowRestart = true;
        foreach (GameObject go in warningWindow_restartTxt)
        {
            if (go != null)
            {
                go.layer = 8;
            }
        }
        foreach (GameObject go in warningWindow_quitTxt)
        {
            if (go != null)
            {
                go.layer = 10;
            }
        }

        iTween.MoveTo(warningWindow,
                        iTween.Hash("position", new Vector3(0, 0, warningWindow.transform.position.z),
                                    "easeType", iTween.EaseType.linear,
                                    "time", 0.14f * Time.timeScale,
                                    "onComplete", "MoveWarningWindowComplete", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Once the dialog is in place, the yes and no colliders are each switched off and on again,
    /// ending enabled.
    /// </summary>
    void MoveWarningWindowComplete()
    {
        Transform trans;
        trans = warningWindow.gameObject.transform.FindChild("yes");
        trans.collider.enabled = false;
        trans.collider.enabled = true;
        trans = warningWindow.gameObject.transform.FindChild("no");
        trans.collider.enabled = false;
        trans.collider.enabled = true;
        
    }

    /// <summary>
    /// Same dialog as the restart button, with isWarningWindowRestart false and the two text layers
    /// swapped.
    /// </summary>
    public void OnPressedGamePausePageMainPageBtn()
    {
        if (Game.gameState != eGameState.GameState_ShowPausePage)
        {
            return;
        }
        Game.audioManager.PlayButtonPressedMusic();

        blackPage.gameObject.SetActiveRecursively(true);
        warningWindow.SetActiveRecursively(true);
        posY = 500 * screen_Y_Ratio_Pos;
        warningWindow.transform.position = new Vector3(0, posY, warningWindow.transform.position.z);

        isWarningWindowRestart = false;
        foreach (GameObject go in warningWindow_restartTxt)
        {
            if (go != null)
            {
                go.layer = 10;
            }
        }
        foreach (GameObject go in warningWindow_quitTxt)
        {
            if (go != null)
            {
                go.layer = 8;
            }
        }

        iTween.MoveTo(warningWindow,
                        iTween.Hash("position", new Vector3(0, 0, warningWindow.transform.position.z),
                                    "easeType", iTween.EaseType.linear,
                                    "time", 0.14f * Time.timeScale,
                                    "onComplete", "MoveWarningWindowComplete", "onCompleteTarget", gameObject));
    }
    public void OnPressedGameClubBackBtn()
    {
        CalculateStoreNum();
        Game.audioManager.PlayButtonPressedMusic();
        // From game over, the club page closes and the game-over page slides back to the origin
        // with its state restored and the flag cleared. Otherwise the main page is shown.
        if (ClubIsForGameover == true)
        {
            gameClubPage.SetActiveRecursively(false);
            iTween.MoveTo(gameOverPage,
                        iTween.Hash("position", new Vector3(0, 0, -9002),
                                    "time", 0.3 * Time.timeScale,
                                    "easetype", iTween.EaseType.linear));
            Game.gameState = eGameState.GameState_ShowGameOverPage;
            ClubIsForGameover = false;
        }
        else 
        {
            internalAMW.ShowBannerAd(0);
            gameClubPage.SetActiveRecursively(false);            
            gameMainPage.SetActiveRecursively(true);
            Game.gameState = eGameState.GameState_ShowMainPage;
            ShowMainPageNow();
        }
    }

    public void OnPressedDaJinBiUpgradeBtn()
    {
        Game.audioManager.PlayButtonPressedMusic();
        int dajinBiCurrentLevel = Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel ;
        // Levels 0 to 4 index daJinBiNeedCoins; at level 5 or above the press does nothing.
        if (dajinBiCurrentLevel < 5)
        {
            // With enough coins the price is deducted, the level rises by one and the data is
            // saved. Otherwise the purchase page opens with argument 1 and nothing is spent.
            if (ConstantData.daJinBiNeedCoins[dajinBiCurrentLevel] <= Game.gameDataManager.gameData.scatteredData.currentTotalCoins)
            {
                Game.gameDataManager.gameData.scatteredData.currentTotalCoins -= ConstantData.daJinBiNeedCoins[dajinBiCurrentLevel];
                Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel ++;
                UpdateDaJinBiItemView();
                UpdateShopTotalCoinsNum();
                Game.gameDataManager.Save();
            }
            else
            {
                OnPressedIAPPage(1);
            }
        }
    }
}
