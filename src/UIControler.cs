/*
 * Drives the game's menus and in-run HUD, adapting a GUI laid out for a 640:960 portrait screen to
 * the device's aspect ratio. Awake runs ScreenAdjustment first, which rescales tagged objects and
 * stores the position ratios and avatar width factor that the reset and avatar methods use later.
 * Start then fills every page's views, places the camera, hides the secondary pages and turns the
 * UI camera off after a short delay. Restart clears the per-run counters and HUD before each run.
 * The avatar methods pick a portrait texture and size by the current character's name, and each
 * one works only on the button it is given.
 */
using UnityEngine;
using System.Collections;
using System;

public partial class UIControler : MonoBehaviour 
{
	private int freeCoinsButtonState;	//0: unavailable, 1: UnityAds, 2: Tapjoy

	public GameObject[] bonus_Old;
	public GameObject[] bonus_New;

	public SpriteText[] bonusNows;
	public SpriteText[] bonusNows_club;

	public GameObject gameHatBarPage;
	public Language_Setter lang_setter;

	public GameObject[] warningWindow_restartTxt;
	public GameObject[] warningWindow_quitTxt;

	public bool isPendingMainPageMoneyBtDestroy;

	private float flashTime;
	private GameObject flashObj;
	public GameObject[] notActiveList;

	public Camera cam;

	public int IAPPage_ID;	//0:main page,	1:coin page	2:heart page

	public bool ClubIsForGameover;

	public GameObject clubBtn;
	public GameObject backGround;
	public GameObject coinNumBtn;

	private bool isPause;

	public WWW_Communication www_Communication;
	
	public GameObject gameClubPage;
	public GameObject gameOptionsPage;
	public GameObject gameChengJiuAndChengJiPage;
	public GameObject leaderboardPage;
	public GameObject IAPPage;
	public GameObject pausePage;
	public GameObject gameOverPage;
	public GameObject hatPage;
	public GameObject rebornPage;
	public GameObject warningWindow;
	public GameObject gameMainPage;
	
	public UIScrollList gameChengJiuPage;

	public UIButton tiShiRulerAndJianTou;
	public UIButton taskPage;
	public UIButton blackPage;

	public GameObject messageCenterWindow;

	public SpriteText scoreText;
	
	public UIButton jieZuXianDengBtn;
	public UIButton pingBuQingYunBtn;
	public GameObject pause;
	
	public SpriteText countDownTimer;
	public GameObject louCengTiShi;
	public SpriteText stopMovingReminder;
	
	public float pauseBaseTime;
	private bool isLouCengTiShiShowing;
	private float louCengTiShiTime;
	private int louCengTiShiFloor;

	private bool isTaskPageShowing;
	private float taskPageShowTime;

	private bool isStopMovingReminderShowing;
	private float stopMovingTime;
	private float stopMovingAccumulatedTime;
	
	private float countDownTime = 3;
	private bool isWarningWindowRestart;

	private bool isGameStart;

	public UIListItemContainer chengJiuItemPrefab;

	public SpriteText[] txt_hats = new SpriteText[6];

	public SpriteText[] storeNumText = new SpriteText[2];

	//only displayed on 1st reborn
	private float UIReborn_Time;
	public SpriteText txt_rebornTime;
	public SpriteText txt_rebornTime2;

	public GameObject pauseButton;

	private int taskScoreAward;

	private TextList textList;

	public TaskData taskData;
	
	private float currentRongYuDianShu = 1;
	
	public useStoreKit storekit;

	public GameObject IAPConfirmWindow;
	public GameObject IAPConfirmWindowFail;
		
	public GameObject IAPProcessing_bg;
	public GameObject IAPProcessing_bar;



#region Tutorial
	public _tutorial tutor;
	
#endregion	
	
	/// <summary>
	/// Uniform scale applied to the GUI root; it differs from 1 only when the screen is narrower
	/// than the 640:960 width for its height.
	/// </summary>
	private float ScaleRate;
	private float screen_X_Ratio;
	private float screen_Y_Ratio;	
	
	/// <summary>
	/// Horizontal position factor set by ScreenAdjustment; LouCengTiShiReset and
	/// FamousTishiPageReset multiply their base x coordinates by it.
	/// </summary>
	private float screen_X_Ratio_Pos;
	/// <summary>
	/// Vertical position factor; every branch of ScreenAdjustment sets it to 1.
	/// </summary>
	private float screen_Y_Ratio_Pos;	

	/// <summary>
	/// Width multiplier for avatar portraits; it is set to the inverse of the screen ratio only in
	/// the near-640:960 band, to cancel the GUI root's horizontal stretch.
	/// </summary>
	private float SpecialScaleForAvartar = 1;
	
	/// <summary>
	/// Scratch coordinates shared by the two reset methods, which overwrite both values before use.
	/// </summary>
	private float posX;
	private float posY;
	
	//--------------- object destroyed after clicked------------------
	// 商店的免费金币按钮 --GameMainPage/ShopBtn
	// 商店的免费金币按钮 --IAPPage/FreeCoinsBtn
	// 游戏结束的免费金币按钮 --GameOverPage/FreeCoinsBtn
	// 游戏主界面的商店倒计时按钮 --GameMainPage/BottomRightBtns/ShopBtn
	// 游戏主界面的帽子倒计时按钮 --GameMainPage/BottomLeftBtns/HatBtn
	// 帽子界面的免费帽子按钮 --HatPage/HatsOption/FreeHat
	private int freeButtonState;	// 0:Almost none, 1:Only Tapjoy Offer, 2:Both Offers
	
	// Process the freeButton again and again and again....
	private int freeButtonStateTapjoyLimeiTimes;
	
	public bool rebornFlag;
	
	// for GameCenterSupport	
	public GameObject btnGameCenter;

	/// <summary>
	/// Per-run counters that Restart sets back to zero.
	/// </summary>
	private float coinN;
	private float floorN;
	private float scoreN;
	private float youBeatCharacterSize;
	/// <summary>
	/// Stays null until the reborn portrait is first laid out, then holds its unshifted local
	/// position.
	/// </summary>
	private Vector3? rebornAvartarPos;

	private float coinStep = 1;
	private float floorStep = 1;
	private float scoreStep = 1;

	private int whichChengJiuItem = -1;	//used for chengjiu logic

	// set the screen and calculate the ratio
	private void ScreenAdjustment()
	{
		float terminalHeight = (float) Screen.height;
		float terminalWidth_Adapted = terminalHeight * 640f / 960f;
		float terminalWidth_Current = (float) Screen.width;

		//GUI Scaling
		if(terminalWidth_Current == terminalWidth_Adapted)
		{
			screen_X_Ratio_Pos = 1;
			screen_Y_Ratio_Pos = 1;
			ScaleRate = 1;		//满宽，不用放缩
		}
		else if(terminalWidth_Current/terminalWidth_Adapted > 0.85f && terminalWidth_Current/terminalWidth_Adapted < 1.15f)
		{
			screen_X_Ratio_Pos = terminalWidth_Current/terminalWidth_Adapted;
			screen_Y_Ratio_Pos = 1;
			ScaleRate = 1;		//满宽，不用放缩
			
			//for avartar, strech X scale
			SpecialScaleForAvartar = 1/screen_X_Ratio_Pos;
			
			GameObject guiTop = GameObject.Find ("GUI");
			guiTop.transform.localScale = new Vector3(guiTop.transform.localScale.x * (terminalWidth_Current/terminalWidth_Adapted) , guiTop.transform.localScale.y, guiTop.transform.localScale.z) ;
			
			GameObject loadingPage = GameObject.Find("LoadingPage");	//this one only correct width is enough
			loadingPage.transform.localScale = new Vector3(loadingPage.transform.localScale.x * (terminalWidth_Current/terminalWidth_Adapted) , loadingPage.transform.localScale.y, loadingPage.transform.localScale.z) ;
			
			//FixedXYRate
			foreach (GameObject gameObj in GameObject.FindGameObjectsWithTag("FixedXYRate")) 
			{
				// Buttons are narrowed through their width property, and other objects through
				// their x scale.
				UIButton gameObjAsBtn = gameObj.transform.GetComponent<UIButton>();
				
				if(gameObjAsBtn != null)
				{
					gameObjAsBtn.width = gameObjAsBtn.width / (terminalWidth_Current/terminalWidth_Adapted) ;
				}
				else
				{
					gameObj.transform.localScale = new Vector3(gameObj.transform.localScale.x/(terminalWidth_Current/terminalWidth_Adapted) , gameObj.transform.localScale.y, gameObj.transform.localScale.z) ;
				}
			}
			
			//Pos4NoMove
			foreach (GameObject gameObj in GameObject.FindGameObjectsWithTag("Pos4NoMove")) 
			{	
				UIButton gameObjAsBtn = gameObj.transform.GetComponent<UIButton>();
				
				if(gameObjAsBtn != null)
				{
					gameObjAsBtn.width = gameObjAsBtn.width / (terminalWidth_Current/terminalWidth_Adapted) ;
				}
				else
				{
					gameObj.transform.localScale = new Vector3(gameObj.transform.localScale.x/(terminalWidth_Current/terminalWidth_Adapted) , gameObj.transform.localScale.y, gameObj.transform.localScale.z) ;
				}
			}
			
			//Only change scale.x
			foreach (SpriteText gameObj in UnityEngine.Object.FindObjectsOfType(typeof(SpriteText))) 
			{	
				if(gameObj.gameObject.tag != "FixedXYRate" && gameObj.gameObject.tag != "Pos4NoMove" )
				{
					gameObj.transform.localScale = new Vector3(gameObj.transform.localScale.x/(terminalWidth_Current/terminalWidth_Adapted) , gameObj.transform.localScale.y, gameObj.transform.localScale.z) ;
				}
			}
			
			//Static Element than scale.x , no!
			GameObject aboutUsPageObj = GameObject.Find("AboutUsPage");
			aboutUsPageObj.transform.localScale = new Vector3(aboutUsPageObj.transform.localScale.x/(terminalWidth_Current/terminalWidth_Adapted) , aboutUsPageObj.transform.localScale.y, aboutUsPageObj.transform.localScale.z);
			
			GameObject gameWarningWindow = GameObject.Find ("GameWarningWindow");
			gameWarningWindow.transform.localScale = new Vector3(gameWarningWindow.transform.localScale.x/(terminalWidth_Current/terminalWidth_Adapted) , gameWarningWindow.transform.localScale.y, gameWarningWindow.transform.localScale.z) ;
		}
		//16:9宽度
		else if(terminalWidth_Current > terminalWidth_Adapted)
		{
			screen_X_Ratio_Pos = terminalWidth_Current/terminalWidth_Adapted;
			screen_Y_Ratio_Pos = 1;
			
			ScaleRate = 1;
			
			//BottomRightBtns
			foreach (GameObject gameObj in GameObject.FindGameObjectsWithTag("Pos4NoMove")) 
			{	
				gameObj.transform.localPosition = new Vector3(gameObj.transform.localPosition.x * (terminalWidth_Current/terminalWidth_Adapted), gameObj.transform.localPosition.y , gameObj.transform.localPosition.z) ;	
			}
	
			//Fullfill
			foreach (GameObject gameObj in GameObject.FindGameObjectsWithTag("FullfillObj")) 
			{
				gameObj.transform.localScale = new Vector3(gameObj.transform.localScale.x * (terminalWidth_Current/terminalWidth_Adapted) , gameObj.transform.localScale.y, gameObj.transform.localScale.z) ;
			}		

			foreach (GameObject gameObj in GameObject.FindGameObjectsWithTag("Strech")) 
			{
				//Scale
				gameObj.transform.localScale = new Vector3(gameObj.transform.localScale.x * (terminalWidth_Current/terminalWidth_Adapted) , gameObj.transform.localScale.y, gameObj.transform.localScale.z) ;

				// Text under a stretched object has its x scale divided by the ratio, which undoes
				// the parent's widening for the glyphs.
				foreach (SpriteText gameObjAsChild in  gameObj.transform.GetComponentsInChildren<SpriteText>()) 
				{
					gameObjAsChild.transform.localScale = new Vector3(gameObjAsChild.transform.localScale.x/(terminalWidth_Current/terminalWidth_Adapted) , gameObjAsChild.transform.localScale.y, gameObjAsChild.transform.localScale.z) ;	
				}

			}
		}
		//4:3宽度（分辨率可选：HD1024:768 ）
		//more height even then 4:3
        else if (terminalWidth_Current < terminalWidth_Adapted)
		{
			// Narrow screen. The GUI root and loading page shrink on both axes by ScaleRate, for
			// example 0.84375 at 720x1280.
			ScaleRate = terminalWidth_Current/terminalWidth_Adapted;
			
			//scaleX，scaleY
			GameObject gui = GameObject.Find ("GUI");
			gui.transform.localScale = new Vector3(gui.transform.localScale.x * ScaleRate , gui.transform.localScale.y * ScaleRate, gui.transform.localScale.z) ;
			
			GameObject loadingPage = GameObject.Find("LoadingPage");
			loadingPage.transform.localScale = new Vector3(loadingPage.transform.localScale.x*ScaleRate , loadingPage.transform.localScale.y*ScaleRate, loadingPage.transform.localScale.z);
			
			screen_X_Ratio_Pos = terminalWidth_Current/terminalWidth_Adapted;	//还需调整相应物件的位置
			screen_Y_Ratio_Pos = 1;
			
			foreach (GameObject gameObj in GameObject.FindGameObjectsWithTag("Pos4NoMove")) 
			{

				// These two steps leave x where it was and divide y by ScaleRate. At 0.84375, a y
				// of -300 becomes about -355.6, which makes up for the root's vertical shrink.
				gameObj.transform.localPosition = new Vector3(gameObj.transform.localPosition.x / ScaleRate  , gameObj.transform.localPosition.y / ScaleRate, gameObj.transform.localPosition.z) ;
				gameObj.transform.localPosition = new Vector3(gameObj.transform.localPosition.x * ScaleRate  , gameObj.transform.localPosition.y                  , gameObj.transform.localPosition.z) ;	
			}
			
			foreach (GameObject gameObj in GameObject.FindGameObjectsWithTag("FullfillObj")) 
			{
				// FullfillObj height is divided by ScaleRate, so after the root's vertical shrink
				// it covers the same screen height as before.
				gameObj.transform.localScale = new Vector3(gameObj.transform.localScale.x , gameObj.transform.localScale.y/ScaleRate, gameObj.transform.localScale.z) ;
			}
			
		}
		else
		{
			screen_X_Ratio_Pos = 1;
			screen_Y_Ratio_Pos = 1;
			
			ScaleRate = 1;
		}
		
	}

	/// <summary>
	/// Deactivates every non-null entry together with its children, and skips null slots.
	/// </summary>
	private void UpdateNotActiveList() 
	{
		for (int i = 0; i < notActiveList.Length; i++) 
		{
			if (notActiveList[i] != null) 
			{
				notActiveList[i].SetActiveRecursively(false);
			}
		}
	}

	/// <summary>
	/// Runs before any Start, so the screen ratios are ready before Start's reset methods read
	/// them.
	/// </summary>
	void Awake()
	{
		ScreenAdjustment();
	}

	void Start () 
	{
		//for GameCenterBinding
		btnGameCenter.layer = 10 ;
		
		// The sequence that follows relies on its order. Views are filled first, taskData is built
		// before FamousTishiPageReset calls its Reset, and the pages are deactivated only after
		// they have been populated.
		UpdateShopTotalCoinsNum();
		UpdateNotActiveList();
		
		// Puts the camera 3.4 below and 6 behind the player on z, then has the follow script take
		// this as its new target position.
		Camera.mainCamera.transform.position = Game.player.transform.position - new Vector3(0, 3.4f, 6);	//LOL
		((CameraSmoothFollow)Camera.mainCamera.GetComponent("CameraSmoothFollow")).ResetWantedPos();
		
		textList = this.GetComponent<TextList>();
		
		IAPPage_ID = 0;	
		
		GameCenterBinding.authenticateLocalPlayer() ;//Authenticate the user
		
		Initialize();

		taskData = new TaskData();
		
		FamousTishiPageReset();

		CalculateStoreNum();
		
		// Switches off the UI camera after 0.2 seconds; MainCamShow is the matching coroutine that
		// turns it back on after a delay.
		StartCoroutine(MainCamHide(0.2f));		
			
		//Moving these logic inside
		gameChengJiuAndChengJiPage.SetActiveRecursively(false);	//inside gameHatPage
		pausePage.SetActiveRecursively(false);
		gameOverPage.SetActiveRecursively(false);
		warningWindow.SetActiveRecursively(false);
		gameOptionsPage.SetActiveRecursively(false);
		IAPPage.SetActiveRecursively(false);
		hatPage.SetActiveRecursively(false);
		rebornPage.SetActiveRecursively(false);

		pauseButton.SetActiveRecursively(true);

		// The three share buttons are removed from the game-over page for good, and a child that
		// is already absent is skipped.
		if(gameOverPage.transform.FindChild("ShareToSina") != null)
		{
			DestroyImmediate(gameOverPage.transform.FindChild("ShareToSina").gameObject);
		}

		if(gameOverPage.transform.FindChild("ShareToFB") != null)
		{
			DestroyImmediate(gameOverPage.transform.FindChild("ShareToFB").gameObject);
		}

		if(gameOverPage.transform.FindChild("ShareToTwitter") != null)
		{
			DestroyImmediate(gameOverPage.transform.FindChild("ShareToTwitter").gameObject);
		}
	}

	/// <summary>
	/// Shows an interstitial only if the switch allows it for this context. An interval of 0 shows
	/// it on every call. Otherwise the counter counts up to the interval, and the call that finds
	/// it there shows the ad and resets it. With an interval of 3, the counter goes 0 to 1 to 2 to
	/// 3 without showing, and the fourth call shows the ad and resets it to 0, so one call in four
	/// shows.
	/// </summary>
	public void ChartBoostLogic(bool back2Game)	//0:main 1:pause
	{
		if(SwitchHelper.ChartBoostIsOn(back2Game))
		{
			if(Game.gameDataManager.gameData.wwwRecord.chartboost_Interval == 0)
			{
				internalAMW.ShowChartboost();
			}
			else if(Game.gameDataManager.gameData.wwwData.playTimesForChartboost >= Game.gameDataManager.gameData.wwwRecord.chartboost_Interval)
			{
				Game.gameDataManager.gameData.wwwData.playTimesForChartboost = 0;

				internalAMW.ShowChartboost();
			}
			else
			{
				Game.gameDataManager.gameData.wwwData.playTimesForChartboost += 1;
			}
		}
	}

	/// <summary>
	/// Refreshes every character, item and achievement view from the saved data; Start calls it
	/// once, and it is public so other parts of the class can call it again.
	/// </summary>
	public void Initialize()
	{
		UpdatePlayerAvartarView();

		UpdateJueSeView();
		UpdateDaJinBiItemView();
		UpdateMaoZiItemView();
		UpdateHuoJianBeiBaoItemView();

		UpdateJieZuXianDengView();
		UpdatePingBuQingYunView();

		UpdateCiTieItemView();

		UpdateJueSeCoins();

		InitialGameChengJiuPage();
	}

	/// <summary>
	/// Parks the window far off screen at x 10000 before deactivating it. ShowMessageCenterWindow
	/// places it back at x 0 with the same z.
	/// </summary>
	public void CloseMessageCenterWindow()
	{
		blackPage.gameObject.active = false;

		messageCenterWindow.transform.position = new Vector3(10000f, 0, -9500);
		messageCenterWindow.SetActiveRecursively(false);
	}

	/// <summary>
	/// Fills the window from the stored message, hides the new-message marker on the main page and
	/// records that the message was opened.
	/// </summary>
	public void ShowMessageCenterWindow()
	{
		blackPage.gameObject.active = true;
		
		InitializeMessageCenterWindow(Game.gameDataManager.gameData.messageCenterData.title , Game.gameDataManager.gameData.messageCenterData.content, Game.gameDataManager.gameData.messageCenterData.link);

		//New Tip
		gameMainPage.transform.FindChild("MessageCenter/NewTip").renderer.enabled = false;

		Game.gameDataManager.SetMessagePressed();
	}

	/// <summary>
	/// Null title, text or link are shown as empty strings, but the button URL is given the link
	/// unchanged.
	/// </summary>
	public void InitializeMessageCenterWindow(string title , string text , string link)
	{
		messageCenterWindow.SetActiveRecursively(true);
		messageCenterWindow.transform.position = new Vector3 (0, 0, -9500.0f);
				
		UIBtnWWW linkBtn = messageCenterWindow.transform.FindChild("HttpBtn").GetComponent<UIBtnWWW>();
		linkBtn.URL = link;
				
		SpriteText messageText = messageCenterWindow.transform.FindChild("Text").GetComponent<SpriteText>();
		messageText.Text = (text != null) ? text : String.Empty;

		SpriteText titleText = messageCenterWindow.transform.FindChild("Title").GetComponent<SpriteText>();
		titleText.Text = (title != null) ? title : String.Empty;
		
		SpriteText linkText = messageCenterWindow.transform.FindChild("HttpText").GetComponent<SpriteText>();
		linkText.Text = (link != null) ? link : String.Empty;
	}

	/// <summary>
	/// Makes the options toggle match the saved setting, using 0 for off and 1 for on.
	/// </summary>
	private void Tutorial_Init()
	{
		UIStateToggleBtn tutorialToggle = gameOptionsPage.transform.FindChild("OptionsPage/tutor_bt").GetComponent<UIStateToggleBtn>();
		
		if (!Game.gameDataManager.gameData.settingsData.showTutorial)
		{
			tutorialToggle.SetToggleState(0);
		}
		else
		{
			tutorialToggle.SetToggleState(1);
		}
	}
	
	/// <summary>
	/// Flips both the toggle and the saved flag, then saves at once so the choice persists.
	/// </summary>
	private void Tutorial_Pressed()	//0:off 1:on
	{
		UIStateToggleBtn tutorialToggle = gameOptionsPage.transform.FindChild("OptionsPage/tutor_bt").GetComponent<UIStateToggleBtn>();

		if(1 == tutorialToggle.ToggleState())
		{
			//Tutorial turn off
			tutorialToggle.SetToggleState(0);
			Game.gameDataManager.gameData.settingsData.showTutorial = false;
		}
		else
		{
			//Tutorial turn on
			tutorialToggle.SetToggleState(1);
			Game.gameDataManager.gameData.settingsData.showTutorial = true;
		}

		Game.gameDataManager.Save();
	}



	IEnumerator MainCamHide(float t)
	{
		yield return new WaitForSeconds(t);
		
		cam.enabled = false;
	}
	
	IEnumerator MainCamShow(float t)
	{
		yield return new WaitForSeconds(t);
		
		cam.enabled = true;
	}
	
	
	/// <summary>
	/// Resets per-run state before a new run. It hides the main page only when the game is
	/// currently showing it, then clears counters, item state and the rope, and hides the two
	/// in-run item buttons.
	/// </summary>
	public void Restart()
	{
		//for reborn
		Game.gameDataManager.rebornTimesInLastGame = 0;
	
		//Should not be called in Main_Music mode
		if(Game.gameState == eGameState.GameState_ShowMainPage)
		{
			HideMainPageNow();
		}
		
		tutor.Restart();

		coinN = 0;
		floorN =0;
		scoreN =0;
		
		// Sets the countdown back to 3 seconds, the same value as the field's initializer.
		countDownTime = 3;
		louCengTiShiTime = 0;
		louCengTiShiFloor = 0;
		taskScoreAward = 0;

		Game.daoJumManager.Reset();
		Game.daoJumManager.GetHat = false;
		Game.daoJumManager.CollideCount = 0;
		Game.playerController.Rope_Reset();
		
		pingBuQingYunBtn.gameObject.SetActiveRecursively(false);
		jieZuXianDengBtn.gameObject.SetActiveRecursively(false);
		
		IAPPage_ID = 0;
		
		FamousTishiPageReset();
		LouCengTiShiReset();
		
		//Banner ad at the bottom
		internalAMW.ShowBannerAd(0);
		
		(((coinNumBtn.transform.FindChild("Text").GetComponent("SpriteText")) as SpriteText)).Text = "0";
		scoreText.Text = Game.gameDataManager.lastPlayScore.ToString();
		
		// Marks the run as started and turns the pause button back on.
		isGameStart = true;
		
		//Enable it here
		pauseButton.SetActiveRecursively(true);
	}

	/// <summary>
	/// Destroying the iTween component stops any tween still moving the floor hint, so the position
	/// set below is not overwritten. At a ratio of 1.125, the hint is parked at (-787.5, -260, 2).
	/// </summary>
	public void LouCengTiShiReset()
	{
		iTween itween = (iTween)louCengTiShi.GetComponent("iTween");
		if(itween != null)
		{
			Destroy(itween);
		}
		
		posX = -700 * screen_X_Ratio_Pos;
		posY = -260 * screen_Y_Ratio_Pos;
		
		louCengTiShi.transform.localPosition = new Vector3(posX , posY , 2f);
		SpriteText NumLabel = (SpriteText)louCengTiShi.transform.FindChild("LouCengNum").GetComponent("SpriteText");
	}
		
	/// <summary>
	/// Resets the task data and puts the arrow back at (27, -161), both scaled by the screen
	/// ratios, then hides the ruler.
	/// </summary>
	public void FamousTishiPageReset()
	{
		taskData.Reset();
		
		posX = 27* screen_X_Ratio_Pos;
		posY = -161* screen_Y_Ratio_Pos;
		
		tiShiRulerAndJianTou.transform.FindChild("JianTou").localPosition = new Vector3(posX , posY , 0f);
		tiShiRulerAndJianTou.gameObject.SetActiveRecursively(false);
		
	}
	
	/// <summary>
	/// Applies the current character's portrait to each page. The first pair of sizes (499x650) is
	/// used for the wide portraits and the second (356x629) for YiZu. The reborn page uses shorter
	/// heights. Tutorial pages 0 and 3 are the only tutorial pages updated.
	/// </summary>
	public void UpdatePlayerAvartarView()
	{
		UIButton playerAvartarInGameMainPage = gameMainPage.transform.FindChild("PlayerAvartar").GetComponent("UIButton") as UIButton;
		UpdatePlayerAvartarViewSub(playerAvartarInGameMainPage , new Rect(0,0,1,1) , 499 , 650 , 356 , 629);
		
		UIButton playerAvartarInIAPPage = IAPPage.transform.FindChild("PlayerAvartar").GetComponent("UIButton") as UIButton;
		UpdatePlayerAvartarViewSub(playerAvartarInIAPPage , new Rect(0,0,1,1) , 499 , 650 , 356 , 629, true);
		
		UIButton playerAvartarInHatPage = hatPage.transform.FindChild("PlayerAvartar").GetComponent("UIButton") as UIButton;
		UpdatePlayerAvartarViewSub(playerAvartarInHatPage , new Rect(0,0,1,1) , 499 , 650 , 356 , 629, true);
		
		UIButton playerAvartarInGameChengJiuPage = gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiPage/PlayerAvartar").GetComponent("UIButton") as UIButton;
		UpdatePlayerAvartarViewSub(playerAvartarInGameChengJiuPage , new Rect(0,0,1,1) , 499 , 650 , 356 , 629, true);
	
		UIButton playerAvartarInPause = pausePage.transform.FindChild("PlayerAvartar").GetComponent("UIButton") as UIButton;
		UpdatePlayerAvartarViewSub(playerAvartarInPause , new Rect(0,0,1,1) , 499 , 650 , 356 , 629, true);
		
		UIButton playerAvartarInGameOver = gameOverPage.transform.FindChild("PlayerAvartar").GetComponent("UIButton") as UIButton;
		UpdatePlayerAvartarViewSub(playerAvartarInGameOver , new Rect(0,0,1,1) , 499 , 650 , 356 , 629, true);
				
		UIButton playerAvartarInReborn = rebornPage.transform.FindChild("PlayerAvartar").GetComponent("UIButton") as UIButton;
		UpdatePlayerAvartarViewSubDie(playerAvartarInReborn , new Rect(0,0,1,1) , 499 , 552.5f , 356 , 503.2f);

		UIButton playerAvartarInTutorPage1= Game.uiController.tutor.pages[0].transform.FindChild("PlayerAvartar").GetComponent("UIButton") as UIButton;
		UpdatePlayerAvartarViewSubTutor(playerAvartarInTutorPage1 , new Rect(0,0,1,1) , 499 , 650.0f , 356 , 629.0f);

		UIButton playerAvartarInTutorPage4= Game.uiController.tutor.pages[3].transform.FindChild("PlayerAvartar").GetComponent("UIButton") as UIButton;
		UpdatePlayerAvartarViewSubTutor(playerAvartarInTutorPage4 , new Rect(0,0,1,1) , 499 , 650.0f , 356 , 629.0f);

		UpdateLouCengTiShiPlayerHeadIcon();
	}
	
	//Only used in reborn page
	public void UpdatePlayerAvartarViewSubDie(UIButton playerAvartar , Rect UVRect, float x1, float y1, float x2, float y2)  
	{
		playerAvartar.controlIsEnabled = false;
		// YiZu and NinJa are shifted from the portrait's place in the page, not from the last shift.
		if(rebornAvartarPos == null) rebornAvartarPos = playerAvartar.transform.localPosition;
		playerAvartar.transform.localPosition = rebornAvartarPos.Value;
		
		Texture2D charTexture = null;
		
		if(Game.gameDataManager.currentCharacter.name == "FangNu")
		{
			playerAvartar.SetUVs(new Rect(0,0.2f,1,0.8f));
			playerAvartar.SetSize( x1 * SpecialScaleForAvartar , y1);
			charTexture = Resources.Load("GUITextures/man") as Texture2D;
		}
		else if(Game.gameDataManager.currentCharacter.name == "YiZu")
		{
			playerAvartar.SetUVs(new Rect(0f,0f,1,1));
			playerAvartar.SetSize(x2 * SpecialScaleForAvartar , y2);
			playerAvartar.transform.localPosition = new Vector3(playerAvartar.transform.localPosition.x , playerAvartar.transform.localPosition.y - 8.5f , playerAvartar.transform.localPosition.z);
			charTexture = Resources.Load("GUITextures/girl-lose") as Texture2D;
		}
		else if(Game.gameDataManager.currentCharacter.name == "NinJa")
		{
			playerAvartar.SetUVs(new Rect(0,0.2f,1,0.8f));
			playerAvartar.SetSize( x1 * SpecialScaleForAvartar , y1);
			playerAvartar.transform.localPosition = new Vector3(playerAvartar.transform.localPosition.x , playerAvartar.transform.localPosition.y + 5 , playerAvartar.transform.localPosition.z);

			charTexture = Resources.Load("GUITextures/char_big2") as Texture2D;
		}
		else if(Game.gameDataManager.currentCharacter.name == "XingXing")
		{
			playerAvartar.SetUVs(new Rect(0,0.2f,1,0.8f));
			playerAvartar.SetSize( x1 * SpecialScaleForAvartar , y1);

			charTexture = Resources.Load("GUITextures/char_big3") as Texture2D;
		}
		
		playerAvartar.renderer.material.mainTexture = charTexture;

	}
	
	
	/// <summary>
	/// Handles only FangNu and YiZu. Any other name leaves charTexture null, and that null is
	/// assigned as the texture.
	/// </summary>
	public void UpdatePlayerAvartarViewSubReview(UIButton playerAvartar , Rect UVRect, float x1, float y1, float x2, float y2)
	{
		playerAvartar.controlIsEnabled = false;
		
		Texture2D charTexture = null;
		
		if(Game.gameDataManager.currentCharacter.name == "FangNu")
		{
			playerAvartar.SetUVs(new Rect(0,0,1,1));
			playerAvartar.SetSize(x1 * SpecialScaleForAvartar , y1);

			charTexture = Resources.Load("GUITextures/man") as Texture2D;
		}
		else if(Game.gameDataManager.currentCharacter.name == "YiZu")
		{
			playerAvartar.SetUVs(new Rect(0f,0f,1,1));
			playerAvartar.SetSize(x2 * SpecialScaleForAvartar , y2);
			playerAvartar.transform.localPosition = new Vector3(playerAvartar.transform.localPosition.x , playerAvartar.transform.localPosition.y - 3.3f , playerAvartar.transform.localPosition.z);
			
			charTexture = Resources.Load("GUITextures/girl") as Texture2D;
		}
		
		playerAvartar.renderer.material.mainTexture = charTexture;
	}

	//was located in gameMainPage
	private void UpdateLouCengTiShiPlayerHeadIcon()
	{
		Texture2D charTexture = null;
		UIButton headIconInLouCengTiShi = louCengTiShi.transform.FindChild("HeadIcon").GetComponent("UIButton") as UIButton;
		
		if(headIconInLouCengTiShi.transform.parent.gameObject.name == "LouCengTiShi")
		{
			headIconInLouCengTiShi.transform.localPosition = new Vector3(-63.30695f, 23.27271f, -1f);
			
			print ("GameMainPage::" + headIconInLouCengTiShi.gameObject.name);
		}
		
		if(Game.gameDataManager.currentCharacter.name == "FangNu")
		{
			charTexture = Resources.Load("GUITextures/manlittle") as Texture2D;
		}
		else if(Game.gameDataManager.currentCharacter.name == "YiZu")
		{
			charTexture = Resources.Load("GUITextures/girllittle") as Texture2D;
		}
		else if(Game.gameDataManager.currentCharacter.name == "NinJa")
		{
			headIconInLouCengTiShi.transform.localPosition = new Vector3(headIconInLouCengTiShi.transform.localPosition.x, headIconInLouCengTiShi.transform.localPosition.y - 8f, headIconInLouCengTiShi.transform.localPosition.z);
			charTexture = Resources.Load("GUITextures/char_big2") as Texture2D;
		}
		else if(Game.gameDataManager.currentCharacter.name == "XingXing")
		{
			headIconInLouCengTiShi.transform.localPosition = new Vector3(headIconInLouCengTiShi.transform.localPosition.x, headIconInLouCengTiShi.transform.localPosition.y - 8f, headIconInLouCengTiShi.transform.localPosition.z);
			charTexture = Resources.Load("GUITextures/char_big3") as Texture2D;
		}
		
		headIconInLouCengTiShi.SetUVs(new Rect(0,0,1,1));
		headIconInLouCengTiShi.renderer.material.mainTexture = charTexture;
	}
	
		
	/// <summary>
	/// Applies the caller's UV rectangle, then sizes the portrait: YiZu uses (x2, y2) and the other
	/// three characters use (x1, y1). Each width is multiplied by SpecialScaleForAvartar. With a
	/// factor of about 0.889, a 499 width becomes about 443.6. Unmatched names get a null texture.
	/// </summary>
	public void UpdatePlayerAvartarViewSub(UIButton playerAvartar , Rect UVRect, float x1, float y1, float x2, float y2)
	{
		playerAvartar.SetUVs(UVRect);
		playerAvartar.controlIsEnabled = false;
		
		Texture2D charTexture = null;
		
		if(Game.gameDataManager.currentCharacter.name == "FangNu")
		{
			playerAvartar.SetSize(x1 * SpecialScaleForAvartar , y1);
			charTexture = Resources.Load("GUITextures/man") as Texture2D;
		}
		else if(Game.gameDataManager.currentCharacter.name == "YiZu")
		{
			playerAvartar.SetSize(x2 * SpecialScaleForAvartar , y2);
			charTexture = Resources.Load("GUITextures/girl") as Texture2D;
		}
		else if(Game.gameDataManager.currentCharacter.name == "NinJa")
		{
			playerAvartar.SetSize(x1 * SpecialScaleForAvartar , y1);
			charTexture = Resources.Load("GUITextures/char_big2") as Texture2D;
		} 
		else if(Game.gameDataManager.currentCharacter.name == "XingXing")
		{
			playerAvartar.SetSize(x1 * SpecialScaleForAvartar , y1);
			charTexture = Resources.Load("GUITextures/char_big3") as Texture2D;
		}

		playerAvartar.renderer.material.mainTexture = charTexture;
	}
}
