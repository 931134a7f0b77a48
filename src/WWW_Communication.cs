/*
 * Applies a server-sent configuration record to the main menu and separately checks whether the
 * device can reach the internet. Start first applies the saved record. It then fetches a fresh
 * one, decrypts it, parses it as JSON, saves it in place of the old one and applies it again. The
 * connectivity flag is reset and then set by any of three parallel requests that succeeds.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;

public class WWW_Communication : MonoBehaviour {

	public string regionCode;
	
	private int type;
	private string cnNetTestAddress01 = "http://www.baidu.com/";
	private string cnNetTestAddress02 = "http://www.163.com/";
	private string cnNetTestAddress03 = "http://stat.studio.example/";
	private string enNetTestAddress01 = "http://www.google.com/";
	private string enNetTestAddress02 = "http://www.yahoo.com/";
	private string enNetTestAddress03 = "http://stat.studio.example/";
	
	// Use this for initialization
	void Start () {
		regionCode = PlayerPrefs.GetString("RegionCode");
		
		// Applies the saved record at once, so the menu is set up before the network reply
		// arrives; Init applies the record again when it finishes.
		DoDefault();
		
		WWW_INIT();
		NetConnectionTest();
	}
	
	private void NetConnectionTest()
	{
		// Reset before the probes start; the probes only ever set it to true, so it stays false
		// unless at least one address answers without error.
		Game.gameDataManager.hasInternetConnection = false;
		if(Game.systemLanguage==eSYSTEMLANGUAGE.Chinese)
		{
			StartCoroutine(NetConnectionTest(cnNetTestAddress01));
			StartCoroutine(NetConnectionTest(cnNetTestAddress02));
			StartCoroutine(NetConnectionTest(cnNetTestAddress03));
			
		}
		else
		{
			StartCoroutine(NetConnectionTest(enNetTestAddress01));
			StartCoroutine(NetConnectionTest(enNetTestAddress02));
			StartCoroutine(NetConnectionTest(enNetTestAddress03));
		}
		
	}
	
	private IEnumerator NetConnectionTest(string tmpAddress)
	{
		WWW www=new WWW(tmpAddress);
		// Yields until the request finishes; a null error means a response arrived.
		yield return www;
		try
		{
			if(www.error==null)
			{
				Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaa");
				Game.gameDataManager.hasInternetConnection = true;
				print("yes inet for "+tmpAddress);
			}
			else
			{
				print("no inet for "+tmpAddress);
			}
		}
		catch
		{
		}
	}
	
	public void DoDefault()
	{
		// DoWWWFunction may show the main-page coin button, but the next line hides it again, so
		// the button stays hidden until Init gets a successful reply.
		DoWWWFunction();
		Game.uiController.SetMainPageMoneyVisible(false);
	}
	
	public void WWW_INIT()
	{
		StartCoroutine(Init());
	}
	
	IEnumerator Init()
	{
		WWW returnMsg = new WWW("http://stat.studio.example/?palou/v1/appid="  + ConstantData.AppID+
																"&appver="+ ConstantData.AppVersion+
																"&area="+regionCode);
		yield return returnMsg;
		
		if(returnMsg.error == null)
		{
			string orgin = returnMsg.text;
			// The reply is decrypted before JSON parsing, and the record is saved before
			// DoWWWFunction runs, so DoDefault on the next launch sees it.
			string output = XmlSaver.Decrypt(orgin);
			MSG msg = JsonReader.Deserialize<MSG>(output);
			Game.gameDataManager.gameData.wwwRecord= msg.data;
			Game.gameDataManager.Save();
			DoWWWFunction();
		}
		else
		{
			DoWWWFunction();
			Game.uiController.SetMainPageMoneyVisible(false);
		}
		
	}
	
	void DoWWWFunction()
	{
		// Languages 0 to 4 pick the matching numbered field in each switch below; any other value
		// leaves switchValue unchanged.
		int lanSwitch = (int)Game.systemLanguage;
		
		MSGSub wwwRecord = Game.gameDataManager.gameData.wwwRecord;
		int switchValue = 0;
		//新版本提示
		
		switch(lanSwitch)
		{
			case 0: switchValue = wwwRecord.newVer_Switch_0; break;
			case 1: switchValue = wwwRecord.newVer_Switch_1; break;
			case 2: switchValue = wwwRecord.newVer_Switch_2; break;
			case 3: switchValue = wwwRecord.newVer_Switch_3; break;
			case 4: switchValue = wwwRecord.newVer_Switch_4; break;
		}
		
		
		if(switchValue!=0)
		{
			// The prompt needs both a non-zero switch and a newer version. For English (2), the
			// message comes from newVer_Lan2_0 and the title from newVer_Lan2_1, and the title is
			// passed first.
			if(wwwRecord.newVer_latestVer>ConstantData.AppVersion)
			{
				string printMessage = string.Empty;
				string printTitle = string.Empty;
				switch(lanSwitch)
				{
					case 0: printMessage = wwwRecord.newVer_Lan0_0; printTitle=wwwRecord.newVer_Lan0_1;break;
					case 1: printMessage = wwwRecord.newVer_Lan1_0; printTitle=wwwRecord.newVer_Lan1_1;break;
					case 2: printMessage = wwwRecord.newVer_Lan2_0; printTitle=wwwRecord.newVer_Lan2_1;break;
					case 3: printMessage = wwwRecord.newVer_Lan3_0; printTitle=wwwRecord.newVer_Lan3_1;break;
					case 4: printMessage = wwwRecord.newVer_Lan4_0; printTitle=wwwRecord.newVer_Lan4_1;break;
				}
				internalAMW.NewVersion(printTitle,printMessage);
			}
		}
		//新版本提示 end
		
		
		switch(lanSwitch)
		{
			case 0: switchValue = wwwRecord.reviewCoins_Switch_0; break;
			case 1: switchValue = wwwRecord.reviewCoins_Switch_1; break;
			case 2: switchValue = wwwRecord.reviewCoins_Switch_2; break;
			case 3: switchValue = wwwRecord.reviewCoins_Switch_3; break;
			case 4: switchValue = wwwRecord.reviewCoins_Switch_4; break;
		}
		
		switch(lanSwitch)
		{
			case 0: switchValue = wwwRecord.bonusCoins_Switch_0; break;
			case 1: switchValue = wwwRecord.bonusCoins_Switch_1; break;
			case 2: switchValue = wwwRecord.bonusCoins_Switch_2; break;
			case 3: switchValue = wwwRecord.bonusCoins_Switch_3; break;
			case 4: switchValue = wwwRecord.bonusCoins_Switch_4; break;
		}
		
		
		// Shown only while the reward is uncollected and the bonus switch is exactly 1; the amount
		// is converted to int and also written as the button text.
		if(!Game.gameDataManager.gameData.wwwData.hasGotMainPageMoney&&switchValue == 1)
		{
			Game.uiController.SetMainPageMoneyVisible(true);
			Game.gameDataManager.gameData.wwwData.mainPageMoney = System.Convert.ToInt32(wwwRecord.bonusCoins_Num);
			
			UIButton button = Game.uiController.gameMainPage.transform.FindChild("GetCoin/TotalCoins").GetComponent<UIButton>();
			button.Text = wwwRecord.bonusCoins_Num.ToString();
		}
		else
		{
			Game.uiController.SetMainPageMoneyVisible(false);
		}
		Game.IAPPormotion_lanSwitch = 0;
		Game.uiController.IAP_Text_PromotionOff();
		
		// Skipped on desktop, so GetIOSVersion runs only on other device types.
		if(SystemInfo.deviceType!=DeviceType.Desktop)
		{
			Game.GetIOSVersion();
		}
		
		
		switch(lanSwitch)
		{
			case 0: switchValue = wwwRecord.TapjoyLimei_0; break;
			case 1: switchValue = wwwRecord.TapjoyLimei_1; break;
			case 2: switchValue = wwwRecord.TapjoyLimei_2; break;
			case 3: switchValue = wwwRecord.TapjoyLimei_3; break;
			case 4: switchValue = wwwRecord.TapjoyLimei_4; break;
		}
		Game.uiController.SetFreeButtonState(switchValue);
		
		
	}
	
	/// <summary>
	/// Prepends &amp; unless this is the first parameter: with link "a=1", isFirstOne false, "b"
	/// and "2", link becomes "a=1&amp;b=2".
	/// </summary>
	public static void WWW_AddParam(ref string link,bool isFirstOne, string param, string paramValue)
	{
		if (!isFirstOne) link += "&";
		link += param + "=" + paramValue;
	}
}
