/*
 * Holds the game's shared services in static fields and sets them up at launch. Awake loads the
 * constant tables. Start chooses mouse or touch input, creates the GameDataManager, finds the
 * scene managers, then calls Initialize to spawn the wall manager, player and item manager. Update
 * runs the delayed action queue and counts play time only in the Gaming state. Restart resets each
 * part in a fixed order for a new run. OnApplicationPause pauses play and schedules reminders when
 * the app goes to the background, and calls WWW_INIT on return.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using JsonFx.Json;


public class Game : MonoBehaviour
{
    /// <summary>
    /// Its int value, 0 to 4, selects the per-language fields in the switch statements below; any
    /// other value leaves every field at its default.
    /// </summary>
    public static eSYSTEMLANGUAGE systemLanguage = eSYSTEMLANGUAGE.Chinese;
    public Language_Setter lang_setter;
	
	public static eGameState gameState = eGameState.GameState_ShowMainPage;

	/// <summary>
	/// Set in Start from the device type: true on desktop, false on other devices.
	/// </summary>
	public static bool useKeyBoard = false;

    public static InfiniteWallManager infiniteWallManager;
    public static GameObject player;
	public static WWW_Communication www_Communication;
	public static DaoJuManager  daoJumManager;
    public static CameraSmoothFollow cameraSmoothFollow;
    public static AudioManager audioManager;
    /// <summary>
    /// Play time of the current run, cleared only by ResetTime during Restart and read through
    /// GetTime.
    /// </summary>
    private static float currentPlayTime = 0.0f;
    public static UIControler uiController;
    public static PlayerController playerController;
    public static GameDataManager gameDataManager = null;
    public static Language_Setter language_Setter;
    public static int IAPPormotion_lanSwitch = 0;


    public static ActiveQueue activeQueue;  //延迟动作队列
    public static FlurryAd flurryAd;
    public static SkillManager skillManager;
    public static Property propertyData;
    public static Player currentPlayer;

    void Awake()
    {
        // The tables are read once, before Start builds the GameDataManager: ChengJiuStatusData
        // sizes its list from the achievement table.
        ConstantData.Initialize();
        ConstantData.ReadBuildingNameAndFloorNum();
        ConstantData.ReadShopShuoMingText();
    }

    /// <summary>
    /// Start this instance.
    /// 是为了刚开始进来，初始化一些类
    /// </summary>
    void Start()
    {
        Input.multiTouchEnabled = false;
        if (SystemInfo.deviceType == DeviceType.Desktop)
        {
            useKeyBoard = true;
            UIManager uimanager1 = UnityEngine.GameObject.Find("UIManager").GetComponent<UIManager>();
            uimanager1.pointerType = UIManager.POINTER_TYPE.MOUSE;
        }
        else
        {
            useKeyBoard = false;
            UIManager uimanager1 = UnityEngine.GameObject.Find("UIManager").GetComponent<UIManager>();
            uimanager1.pointerType = UIManager.POINTER_TYPE.TOUCHPAD;
        }
		
		
        // This must come before Initialize, which reads currentCharacter from it to pick the
        // player prefab.
        gameDataManager = new GameDataManager();
		gameState = eGameState.GameState_ShowMainPage;
        Game.uiController = (UIControler)GameObject.FindWithTag("UIController").GetComponent("UIControler");
        Game.audioManager = (AudioManager)GameObject.FindWithTag("AudioManager").GetComponent("AudioManager");
		Game.language_Setter = GameObject.Find("Lang_Setter").GetComponent<Language_Setter>();
		Game.www_Communication = GameObject.Find("www").GetComponent<WWW_Communication>();
		Game.skillManager = GameObject.Find("SkillManager").GetComponent<SkillManager>();

        Initialize();
        activeQueue = new ActiveQueue();
        propertyData = new Property();
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        if (activeQueue != null)
        {
            activeQueue.Update();
        }
        if (gameState == eGameState.GameState_Gaming)
        {
            // Both timers advance only in Gaming, so time spent in Invincible or any other state
            // is not counted.
            gameDataManager.lastPlayTime += Time.deltaTime;
            currentPlayTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Pending delayed actions are cleared first. Data, items, skills and timers are reset next,
    /// then the UI, the player and the walls restart. A BlurEffect on the main camera is removed if
    /// present.
    /// </summary>
    public static void Restart()
    {
        Game.activeQueue.ClearQueue();
        Game.gameDataManager.ReStart();
        Game.daoJumManager.Reset();
        Game.skillManager.Restart();
        ResetTime();
		infiniteWallManager.Property_ResetTargetTime();
        Game.uiController.Restart();
        Game.playerController.StartGame();
        Game.infiniteWallManager.Restart();

        BlurEffect blur = (BlurEffect)Camera.mainCamera.gameObject.GetComponent("BlurEffect");
        if (blur != null)
        {
            Destroy(blur);
        }
    }

    // 将当前游戏的计时器清0
    private static void ResetTime()
    {
        currentPlayTime = 0.0f;
    }

    // 获得当前游戏的时间
    public static float GetTime()
    {
        return currentPlayTime;
    }

    /// <summary>
    /// On pause, older reminders are cancelled and three new ones are scheduled for the current
    /// language when its switch is nonzero. On resume, the server call is made only once both the
    /// data and the communication objects exist.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
			print ("clean NotificationServices");
			NotificationServices.CancelAllLocalNotifications();

            // Only active play is paused; any other state is left as it is.
            if (Game.gameState == eGameState.GameState_Gaming || Game.gameState == eGameState.GameState_Invincible)
            {
                UIControler uiControler = (UIControler)GameObject.FindWithTag("UIController").GetComponent("UIControler");
                uiControler.Pause();
            }

            string localNoti1 = string.Empty;
            string localNoti2 = string.Empty;
            string localNoti3 = string.Empty;
            // A language outside 0 to 4 leaves the switch at 0, so no reminders are scheduled.
            int language = (int)Game.systemLanguage;
            int localNotiSwitch = 0;
            switch (language)
            {
                case 0:
                    localNoti1 = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Lan0_1;
                    localNoti2 = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Lan0_2;
                    localNoti3 = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Lan0_3;
                    localNotiSwitch = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Switch_0;
                    break;
                case 1:
                    localNoti1 = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Lan1_1;
                    localNoti2 = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Lan1_2;
                    localNoti3 = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Lan1_3;
                    localNotiSwitch = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Switch_1;
                    break;
                case 2:
                    localNoti1 = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Lan2_1;
                    localNoti2 = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Lan2_2;
                    localNoti3 = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Lan2_3;
                    localNotiSwitch = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Switch_2;
                    break;
                case 3:
                    localNoti1 = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Lan3_1;
                    localNoti2 = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Lan3_2;
                    localNoti3 = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Lan3_3;
                    localNotiSwitch = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Switch_3;
                    break;
                case 4:
                    localNoti1 = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Lan4_1;
                    localNoti2 = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Lan4_2;
                    localNoti3 = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Lan4_3;
                    localNotiSwitch = Game.gameDataManager.gameData.wwwRecord.LocalNoti_Switch_4;
                    break;
            }
            
            if (localNotiSwitch != 0)
            {
                // Each reminder fires at 19:30 local time on today's date plus its configured
                // number of days.
                ScheduleNotification(GetRightDate(Game.gameDataManager.gameData.wwwRecord.LocalNoti_Day1), localNoti1);
                ScheduleNotification(GetRightDate(Game.gameDataManager.gameData.wwwRecord.LocalNoti_Day2), localNoti2);
                ScheduleNotification(GetRightDate(Game.gameDataManager.gameData.wwwRecord.LocalNoti_Day3), localNoti3);
            }


			
        }
        else
        {
            if (Game.gameDataManager != null && Game.www_Communication!=null)
            {
				
                Game.www_Communication.WWW_INIT();//发送消息
            }
        }


    }

    // 获得主角的当前动作状态
    public static ePlayerState GetPlayerState()
    {
        if (Game.playerController == null)
        {
            Game.playerController = (PlayerController)Game.player.GetComponent("PlayerController");
        }
        return Game.playerController.GetCurrentState();
    }


    // 重新载入载入主角
    public static void ResetPlayer()
    {
        // DestroyImmediate removes the old player within this call, before the replacement is
        // created. The avatar view is then refreshed for the new character.
        GameObject.DestroyImmediate(Game.player);
        string characterName = "FangNu";
        foreach (CharacterNameAndState characterUsingState in gameDataManager.gameData.characterData.nameAndStateArray)
        {
            // The equipped state marks the selected character; if none is selected "FangNu" is used.
            if (characterUsingState.usingState == (int)CHARCONFIG.CHAR_EQUIPED_ON)
            {
                characterName = characterUsingState.name;
                break;
            }
        }
        print("XXXXXXXXXXXXX:"+characterName);
        Game.player = GameObject.Instantiate(Resources.Load("Prefabs/Characters/" + characterName)) as GameObject;
        Game.playerController = (PlayerController)Game.player.GetComponent("PlayerController");
        Game.uiController.UpdatePlayerAvartarView();
    }

    // 初始化
    public static void Initialize()
    {
        // Wires the static references in order: wall manager, player, camera target, then the item
        // manager, whose own Start creates its controllers.
        Game.infiniteWallManager = (InfiniteWallManager)(GameObject.Instantiate(Resources.Load("Prefabs/Manager/InfiniteWallManager")) as GameObject).GetComponent("InfiniteWallManager");
        Game.infiniteWallManager.name = "InfiniteWallManager";
        Game.player = GameObject.Instantiate(Resources.Load("Prefabs/Characters/" + gameDataManager.currentCharacter.name)) as GameObject;
        Game.playerController = (PlayerController)Game.player.GetComponent("PlayerController");
        Game.cameraSmoothFollow = (CameraSmoothFollow)Camera.mainCamera.GetComponent("CameraSmoothFollow");
        Game.cameraSmoothFollow.target = Game.player.transform;
        Game.daoJumManager = (DaoJuManager)(GameObject.Instantiate(Resources.Load("Prefabs/Manager/DaoJuManager")) as GameObject).GetComponent("DaoJuManager");

		
    }

    void OnApplicationQuit()
    {
    }

    private void ScheduleNotification(DateTime ti, string content)
    {
        LocalNotification notification = new LocalNotification();
        notification.fireDate = ti;
        notification.alertBody = content;
        NotificationServices.ScheduleLocalNotification(notification);
    }

    /// <summary>
    /// Builds today's date at 19:30 local time and adds xDay days, so xDay 1 gives tomorrow at
    /// 19:30.
    /// </summary>
    private DateTime GetRightDate(int xDay)
    {
        DateTime ti1 = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 19, 30, 00);
        return ti1.AddDays(xDay);
    }


    /// <summary>
    /// Reads single digits at positions 0, 2 and 4 of the version string and combines them as major
    /// + minor/10 + patch/100. "6.1.3" gives (600+10+3)/100 = 6.13, and "7.0" gives 7.0. Each part
    /// must be one digit.
    /// </summary>
    public static float GetIOSVersion()
    {

        string iVersion = iPhoneSettings.systemVersion;
        char[] ch = iVersion.ToCharArray();
        int a1, a2, a3;
        float fVersion;
        if (iVersion.Length <= 1)
        {
            a1 = ch[0] - '0';
            fVersion = a1;
        }
        else if (iVersion.Length <= 3)
        {
            a1 = ch[0] - '0';
            a2 = ch[2] - '0';
            fVersion = a1 * 100 + a2 * 10;
            fVersion /= 100;
        }
        else
        {
            a1 = ch[0] - '0';
            a2 = ch[2] - '0';
            a3 = ch[4] - '0';
            fVersion = a1 * 100 + a2 * 10 + a3;
            fVersion /= 100;
        }
        return fVersion;
    }

    /// <summary>
    /// Returns true when the selected switch is nonzero; on iOS, a language outside 0 to 4 gives
    /// false.
    /// </summary>
    public static bool Switch_Billboard()
    {
        int language = (int)Game.systemLanguage;
        
        MSGSub ms = Game.gameDataManager.gameData.wwwRecord;
        int switchValue = 0;
        // isAndroid is true for every AppID except the two listed; the iOS builds read the
        // per-language switches and Android the one Android switch.
        if (!isAndroid())
        {
            switch (language)
            {
                case 0:
                    switchValue = ms.billboard_ios_Lan0_Switch;
                    break;
                case 1:
                    switchValue = ms.billboard_ios_Lan1_Switch;
                    break;
                case 2:
                    switchValue = ms.billboard_ios_Lan2_Switch;
                    break;
                case 3:
                    switchValue = ms.billboard_ios_Lan3_Switch;
                    break;
                case 4:
                    switchValue = ms.billboard_ios_Lan4_Switch;
                    break;
            }
        }
        else
        {
            switchValue = ms.android_billboard_Switch;
        }

        if (switchValue != 0)
        {
            return true;
        }
        return false;
    }
    private static bool isAndroid()
    {
        if (ConstantData.AppID == "IOS_APP_ID_1" || ConstantData.AppID == "IOS_APP_ID_2")
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Uses the same per-language lookup as Switch_Billboard but reads IAP_Check_Switch, with no
    /// platform split; an unknown language gives false.
    /// </summary>
    public static bool IAP_Check_On()
    {
        int a = (int)Game.systemLanguage;
        MSGSub ms = Game.gameDataManager.gameData.wwwRecord;
        int s1 = 0;
        switch (a)
        {
            case 0:
                s1 = ms.IAP_Check_Switch_0;
                break;
            case 1:
                s1 = ms.IAP_Check_Switch_1;
                break;
            case 2:
                s1 = ms.IAP_Check_Switch_2;
                break;
            case 3:
                s1 = ms.IAP_Check_Switch_3;
                break;
            case 4:
                s1 = ms.IAP_Check_Switch_4;
                break;
        }

        if (s1 != 0)
        {
            return true;
        }
        return false;
    }
}
