/*
 * Runs the paid-item flow and its progress overlay. When online, BuyNinJa or BuyXingXing raise the
 * overlay and disable the buttons, fetch an auth number from authUrl, and only then ask
 * internalStoreKit to buy IAPTier. The store's reply reaches BuyComplete_CallBack, which derives
 * the product suffix, starts a 60-second window and posts to the verify URL; a server status of ok
 * inside that window grants the item through Add_IAPMoney. Meanwhile Update calls Processing every
 * frame while flagBar is set; Processing waits out the window and then shows the confirm or fail
 * window. The Buy_ coin methods hand off to internalAMW instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class useStoreKit : MonoBehaviour {
	
	public UIButton[] bts =new UIButton[4];
	private string authNumber = string.Empty;
	private string IAPTier;
	private int IAPNum;
	private bool isIAPItemOnPromotion;

	
	/// <summary>
	/// Verify window in seconds: -100 (any value at or below -50) is idle, 60 means waiting for the
	/// server, and 0 means the reply has been handled.
	/// </summary>
	private float IAP_CheckTime;
	
	private int lapNum;
	private int payStatus;
	private int payNum;
	
	private string authUrl;
	private string buyUrl;
	/// <summary>
	/// Static so that the static Authentication can reinstall the store with the same identifier;
	/// Init sets it to AppString plus ".iap".
	/// </summary>
	private  static string productInfo;
	private string deviceUDID;
	
	public UIProgressBar bar;
	private bool flagBar;
	public SpriteText moneyText;
	
	/// <summary>
	/// Stays true until the verify reply is ok; Processing reads it once the window ends to choose
	/// success or failure.
	/// </summary>
	private bool validFail;
	
	
  	public void WindowOK() {
	 	// Returns to idle, so Update and Processing stop until the next purchase starts.
	 	payStatus = 0;
		flagBar = false;
		IAP_CheckTime = -100;
		Game.uiController.IAPWindow_Confirm();
	}


	
	void Start () {
		Invoke("Init",0.3f);	
	}
	
	public void Init() {
		deviceUDID = "1234567890";
		string ip; 
		if(ConstantData.isTest){
			ip = "http://203.0.113.82/iap_pro/bydr/?NewIAP/";
		}
		else {
			if(Game.systemLanguage == eSYSTEMLANGUAGE.Chinese){
				ip = "http://iap-check.shop.example/?NewIAP/";
			}
			else{
				ip = "http://en-iap-check.shop.example/?NewIAP/";
			}
			ip = "http://iap-check.shop.example/?NewIAP/";
		}
		authUrl = ip + "makeAuthCode/";
		buyUrl = ip + "verify/";
		// On each URL the first parameter is added with true and every later one with false.
		WWW_Communication.WWW_AddParam(ref authUrl,true,"udid", deviceUDID);
		WWW_Communication.WWW_AddParam(ref authUrl,false,"appID", ConstantData.AppID);
		
		payStatus = 0;
		// Not yet verifying, so Processing only animates the slow bar.
		IAP_CheckTime = -100;

		productInfo = ConstantData.AppString + ".iap";
		internalStoreKit.Install(productInfo);

	}
	
	
	void Update () 
	{
		if(!flagBar) {
			return;
		}
		
		// Processing runs only between ProcessingStart and a call that clears flagBar.
		Processing();

	}
	
	
	public static void Authentication() {

		internalStoreKit.Install(productInfo);	
	}


	public void BuyComplete_CallBack(string result) {
		
		string url = buyUrl;
		
		Product t = JsonFx.Json.JsonReader.Deserialize<Product>(result);
		print("result:" + result);
		
		// Strips productInfo and its separator: if productInfo is "X.iap" and productID is
		// "X.iap.Tier5", Substring(6) leaves "Tier5", the form both lookup switches expect.
		string productId = t.productID.ToString().Substring(productInfo.Length + 1);
		// A productID with nothing after the prefix leaves an empty suffix, and that case only
		// logs.
		if(productId != string.Empty ) {
			payNum = Calculate_IAPMoney(productId);
			payStatus = 2;
			print("time check: " + Game.gameDataManager.gameData.wwwRecord.IAP_Check_TimeLimit);
			// Starts the window that Processing counts down; BuyComplete grants the item only
			// while this value is still above 0.
			IAP_CheckTime = 60;
			WWW_Communication.WWW_AddParam(ref url,true,"udid", deviceUDID);
			WWW_Communication.WWW_AddParam(ref url,false,"mac", string.Empty);
			WWW_Communication.WWW_AddParam(ref url,false,"appID", ConstantData.AppID);
			WWW_Communication.WWW_AddParam(ref url,false,"appVersion", ConstantData.AppVersion.ToString());
			WWW_Communication.WWW_AddParam(ref url,false,"authNumber", authNumber);
			WWW_Communication.WWW_AddParam(ref url,false,"coins", payNum.ToString());
			WWW_Communication.WWW_AddParam(ref url,false,"country", Language_Getter.LanguageCode);
			WWW_Communication.WWW_AddParam(ref url,false,"BaseKey",t.BaseKey);
			WWW_Communication.WWW_AddParam(ref url,false,"gameType", "fkpl");
			print ("xyz104 buy url: " + buyUrl);
			
			// BaseKey goes both into the query string and into a form field; supplying the form
			// makes the WWW request a POST.
			WWWForm m = new WWWForm(); 
			m.AddField("BaseKey",t.BaseKey);
			StartCoroutine(BuyComplete(url, productId, m));
		}
		else { //产品ID解析错误
			Debug.Log("xyz: Pay with server error");
		}


	}
	
	
	//will give a 60 seconds waiting and enable the processManager to decide whether pay successfully or fail
	IEnumerator BuyComplete(string url, string productId, WWWForm buyInfo) {
		validFail = true;// if the www is error, this value will be true.
		// This local WWW hides the static productInfo field for the rest of the coroutine.
		WWW productInfo = new WWW(url, buyInfo);
		yield return productInfo;
		print("IAP interface return:" + productInfo.text);
		if( productInfo.error == null) {
			try{
				BuySuccess result = JsonFx.Json.JsonReader.Deserialize<BuySuccess>(productInfo.text);
				if (result.status == "ok" && IAP_CheckTime >0)// if clock > 0, you haven't give coins, once verify and give money,"IAP_CheckTime = 0".
				{
					
					IAP_CheckTime = 0;
					validFail = false;
					Debug.Log("xyz: Pay within server check");

					Flurry_IAP_Succeeded();

					Add_IAPMoney(productId);
				}
				else
				{
					// A non-ok status, or a reply that arrives after the window has closed, ends
					// the window as a failure.
					IAP_CheckTime = 0;
					validFail = true;
					Debug.Log("goumai  fail");
				}
			}catch{
				// Unparseable JSON also counts as a failure and ends the window.
				IAP_CheckTime = 0;
				print ("valid fail");
				validFail = true;
			}

		}else {
			// IAP_CheckTime is left unchanged here, so Processing reports the failure only after
			// the 60 seconds run out.
			validFail = true;
		}

	}
	
	IEnumerator SetAuthNumber(string url) {
		WWW authRequest = new WWW(url);
		
		yield return authRequest;
		if(authRequest.error == null) {
			print("auth response received");
			AuthNumber authNumberJson = JsonFx.Json.JsonReader.Deserialize<AuthNumber>(authRequest.text);
			// Only with a true status does the store purchase start; the stored authNumber is
			// later sent with the verify request.
			if (authNumberJson.status) {
				authNumber = authNumberJson.authNumber;
				
				print("authNumber received");
				internalStoreKit.Buy(IAPTier);
			} else {
				print("xyz: error authNumber staus 0  ");
				authNumber = string.Empty;	
			}
		}
		else {
			print("error auth");	
		}
	}
	
	
	/// <summary>
	/// Unlike Buy_Error, this lowers the whole overlay, background included, and re-enables the
	/// buttons.
	/// </summary>
	public void Buy_Cancel() {
		Debug.Log("xyz: buy cancel");
		ProcessingEnd();

		SetButtonCollider(true);
		Game.uiController.rebornFlag = false;

    }
	
	
	public void Buy_Error() {
		Debug.Log("xyz: buy error");

		Flurry_IAP_Fail();

		// Stops Processing through flagBar but leaves the background blocker in place behind the
		// fail window.
		ProcessingBeforeWindow(); 
		Game.uiController.IAPConfirmWindowFail.SetActiveRecursively(true);

    }
	
	
	public void Buy_1(){
		internalAMW.sendFlurryLog ("tap_coin_1");
		internalAMW.BuyCoin (1);
	}

	public void BuyNinJa() {
		if(Game.gameDataManager.hasInternetConnection) {
			ProcessingStart();
			IAPTier = "ninja.tier2";
			StartCoroutine(SetAuthNumber(authUrl));

			moneyText.Text = string.Empty;

			Flurry_Report_Try();
		}else {
			// Offline: shows the fail window and raises the background blocker on layer 8, as
			// ProcessingStart does, without starting Processing.
			Game.uiController.IAPConfirmWindowFail.SetActiveRecursively(true);
			Game.uiController.IAPProcessing_bg.layer = 8;
			Game.uiController.IAPProcessing_bg.collider.enabled = true;
		}
	}

	public void BuyXingXing() {
		if(Game.gameDataManager.hasInternetConnection) {
			ProcessingStart();
			IAPTier = "orangutan.tier5";
			StartCoroutine(SetAuthNumber(authUrl));

			Flurry_Report_Try();

			moneyText.Text = string.Empty;
		}else {
			Game.uiController.IAPConfirmWindowFail.SetActiveRecursively(true);
			Game.uiController.IAPProcessing_bg.layer = 8;
			Game.uiController.IAPProcessing_bg.collider.enabled = true;
		}
	}

	public void Buy_2() {
		internalAMW.sendFlurryLog ("tap_coin_2");
		internalAMW.BuyCoin (2);
	}

	public void Buy_5() {
		internalAMW.sendFlurryLog ("tap_coin_5");
		internalAMW.BuyCoin (5);
	}

	public void Buy_10() {
		internalAMW.sendFlurryLog ("tap_coin_10");
		internalAMW.BuyCoin (10);
	}

	public void Buy_20() {
		internalAMW.sendFlurryLog ("tap_coin_15");
		internalAMW.BuyCoin (15);
	}

	public void Buy_52() {
		internalAMW.sendFlurryLog ("tap_coin_52");
		Game.gameDataManager.AddMoney_IAP(52);
	}
	
	/// <summary>
	/// result is parsed as an integer; for example "80000" runs Buy_5, and a value with no case
	/// does nothing.
	/// </summary>
	public void RebornBuyCallBack(string result) {
		useStoreKit.Authentication();
		int r = int.Parse(result);
		switch(r){
		case 3500:
			Buy_1 ();
			break;
		case 13500:
			Buy_2 ();
			break;
		case 80000:
			Buy_5 ();
			break;
		case 100000:
			Buy_10 ();
			break;
		case 300000:
			Buy_20 ();
			break;
		case 1000000:
			Buy_52 ();
			break;
		}
	}
	
	public void RebornBuyCancle(string result) {
		Game.uiController.rebornFlag = false;	
	}
	
	
	public void ProcessingStart() {
		bar.Value = 0;
		lapNum = 0;
		
		Time.timeScale = 1; // reset the time scale to normal.
		payStatus = 1; //in pay Processing.
		
		//启动进度条窗口, at the same time ,disable the  other prefabs.
		Game.uiController.IAPProcessing_bg.layer = 8;
		Game.uiController.IAPProcessing_bg.collider.enabled = true;
		Game.uiController.IAPProcessing_bar.layer = 8;
		Game.uiController.IAPProcessing_bar.transform.GetChild(0).gameObject.layer = 8;
		//disable buttons
		SetButtonCollider(false);
		// Set last, so Update only starts Processing once the overlay and buttons are ready.
		flagBar = true;
	}
	
	
	public void Processing() {
		
		if(IAP_CheckTime > -50 ) { //-100 not complete
			if(IAP_CheckTime > 0 ) { //Processing 60 secconds

				IAP_CheckTime -= Time.deltaTime;
			}else {//after check, out of Processing.
				Debug.Log("xyz: Pay out of server check");
				// After the window ends, the bar fills at 1 per second, so a success shows the
				// confirm window within about a second.
				bar.Value += 1 * Time.deltaTime;
				if( bar.Value >= 1 && validFail == false ) {
					SetButtonCollider(true);
					ProcessingBeforeWindow();
					Game.uiController.IAPConfirmWindow.SetActiveRecursively(true);
					// The two character tiers hide the TotalCoins part of the confirm window.
					if(IAPTier == "ninja.tier2" || IAPTier == "orangutan.tier5") {
						Game.uiController.IAPConfirmWindow.transform.FindChild("TotalCoins").gameObject.SetActiveRecursively(false);
					}
					return;
				}
				// Cleared first so Buy_Error runs once; Buy_Error also clears flagBar, which ends
				// the per-frame calls.
				if(validFail){
					validFail = false;
					Buy_Error();
				}
			}
		}
		// A background creep of about 0.0333 per second, wrapping back to 0, keeps the bar moving
		// while waiting; a full sweep takes about 30 seconds.
		bar.Value += 0.033333335f * Time.deltaTime;
		if( bar.Value >= 1 ) {
			bar.Value = 0;
		}
	}
	
	public void ProcessingBeforeWindow() {
		flagBar = false;
		// Hides only the bar; the background stays on layer 8 with its collider active.
		bar.Value = 1;
		Game.uiController.IAPProcessing_bar.layer = 10;
		Game.uiController.IAPProcessing_bar.transform.GetChild(0).gameObject.layer = 10;
	}
	
	public void ProcessingEnd() {
		bar.Value = 1;
		Game.uiController.IAPProcessing_bg.layer = 10;
		Game.uiController.IAPProcessing_bg.collider.enabled = false;
		Game.uiController.IAPProcessing_bar.layer = 10;
		Game.uiController.IAPProcessing_bar.transform.GetChild(0).gameObject.layer = 10;
		flagBar = false;
	}
	
	
	public void SetButtonCollider(bool on) {
		// On the club page, the scroll list, the main-page button and both character buy buttons
		// are also toggled; they are found by child paths.
		if (Game.gameState == eGameState.GameState_ShowClubPage) {
			UIScrollList scrollList = Game.uiController.gameClubPage.transform.FindChild("GameClubScrollList").GetComponent<UIScrollList>();
			scrollList.touchScroll = on;
			UIButton mainPageButton = Game.uiController.gameClubPage.transform.FindChild("MainPageButton").GetComponent<UIButton>();
			mainPageButton.collider.enabled = on;
			
			UIButton fangNuBuyBtn = scrollList.transform.FindChild("Mover/JueSeFangNuItem/BuyBtn").GetComponent<UIButton>();
			fangNuBuyBtn.collider.enabled = on;
			
			UIButton yiZuBuyBtn = scrollList.transform.FindChild("Mover/JueSeYiZuItem/BuyBtn").GetComponent<UIButton>();
			yiZuBuyBtn.collider.enabled = on;
		}
		
		// Null slots in bts are skipped.
		for(int i = 0; i < bts.Length; i++) {
			if(bts[i] != null) {
				bts[i].collider.enabled = on;
			}
		}
	}
	
	
	public void Rate_GiveCoins() {
	}

	private void Add_IAPMoney(string productId) {

		print("Success for buy");
		payStatus = 10;
		// Keys are the suffix from BuyComplete_CallBack. Tier1 and tier1 both grant 1, the two
		// character tiers call UI callbacks instead of adding money, and an unknown suffix grants
		// nothing.
		switch(productId){
		case "test":
			Game.gameDataManager.AddMoney_IAP(-1);
			break;
		case "Tier1":
			Game.gameDataManager.AddMoney_IAP(1);
			break;
		case "tier1":
			Game.gameDataManager.AddMoney_IAP(1);
			break;
		case "Tier2":
			Game.gameDataManager.AddMoney_IAP(2);
			break;
		case "Tier5":
			Game.gameDataManager.AddMoney_IAP(5);
			break;
		case "Tier10":
			Game.gameDataManager.AddMoney_IAP(10);
			break;
		case "Tier20":
			Game.gameDataManager.AddMoney_IAP(20);
			break;
		case "Tier52":
			Game.gameDataManager.AddMoney_IAP(52);
			break;
		case "ninja.tier2":
			Game.uiController.NinJaPurchaseCallBack();
			break;
		case "orangutan.tier5":
			Game.uiController.XingXingPurchaseCallBack();
			break;
		}
		
	}


	/// <summary>
	/// Follows Add_IAPMoney's table but returns CalculateMoney_IAP's value, which is sent as the
	/// coins parameter. The character tiers use 2 and 5, and an unknown suffix yields 0.
	/// </summary>
	private int Calculate_IAPMoney(string productId){
		
		int r = 0;
		switch(productId){
		case "test":
			r = Game.gameDataManager.CalculateMoney_IAP(-1);
			break;
		case "Tier1":
			r = Game.gameDataManager.CalculateMoney_IAP(1);
			break;
		case "tier1":
			r = Game.gameDataManager.CalculateMoney_IAP(1);
			break;
		case "Tier2":
			r = Game.gameDataManager.CalculateMoney_IAP(2);
			break;
		case "Tier5":
			r = Game.gameDataManager.CalculateMoney_IAP(5);
			break;
		case "Tier10":
			r = Game.gameDataManager.CalculateMoney_IAP(10);
			break;
		case "Tier20":
			r = Game.gameDataManager.CalculateMoney_IAP(20);
			break;
		case "Tier52":
			r = Game.gameDataManager.CalculateMoney_IAP(52);
			break;
		case "ninja.tier2":
			r = Game.gameDataManager.CalculateMoney_IAP(2);
			break;
		case "orangutan.tier5":
			r = Game.gameDataManager.CalculateMoney_IAP(5);
			break;
		}
		return r;
	}

	/// <summary>
	/// The content is the purchase situation plus the system language, for example
	/// Insufficient_Hat_Chinese; the three sibling reporters build the same pair.
	/// </summary>
	private void Flurry_Report_Try() {
		string t = GetIAPFlurryTitleString();
		string c =  GetIAPFlurryTypeString() + "_" + Game.systemLanguage.ToString();
		internalFlurry.Flurry_IAP_Try(t, c);
		
		print("try title: " + t + " content: " + c);
	}
	
	
	private void Flurry_IAP_Succeeded() {
		string t = GetIAPFlurryTitleString();
		string c =  GetIAPFlurryTypeString() + "_" + Game.systemLanguage.ToString();
		internalFlurry.Flurry_IAP_Succeeded(t, c);

		print("stitle: " + t + " content: " + c);
	}
	
	
	private void Flurry_IAP_SucceedeNoServer() {
		string t = GetIAPFlurryTitleString();
		string c =  GetIAPFlurryTypeString() + "_" + Game.systemLanguage.ToString();
		internalFlurry.Flurry_IAP_SucceedeNoServer(t, c);
		
		print("no server title: " + t + " content: " + c);
	}
	
	
	private void Flurry_IAP_Fail() {
		string t = GetIAPFlurryTitleString();
		string c =  GetIAPFlurryTypeString() + "_" + Game.systemLanguage.ToString();
		internalFlurry.Flurry_IAP_Fail(t, c);

		print("fail title: " + t + " content: " + c);
	}
	
	
	private string GetIAPFlurryTitleString() {
		string t;
		int price = 0;
		switch(IAPTier){
		case "Tier1": 
				price = 6;
				break;
		case "Tier2":
			 	price = 12;
				break;
		case "Tier5":
				price = 30;
				break;
		case "Tier10":
			 	price = 68;
				break;
		case "Tier20":
				price = 128;
				break;
		case "Tier52":
				price = 388;
				break;
			
		}
		
		// IAPTier is matched only against the Tier names, so "ninja.tier2" finds no price and
		// gives "ninja.tier2_RMB0_0" with IAPNum at 0; a promotion appends " P".
		t = IAPTier + "_RMB" + price + "_" + IAPNum;
		if (isIAPItemOnPromotion) {
			t += " P";
		}
		return t;

	}
	
	
	private string GetIAPFlurryTypeString() {
		string t;
		
		IAP_SITUATION iap = IAP_SITUATION.Normal;
		// IAP-page ids other than 1 to 3, and every other state, stay Normal.
		if (Game.gameState == eGameState.GameState_ShowClubPage) {
			iap = IAP_SITUATION.Normal;
		}
		if (Game.gameState == eGameState.GameState_ShowIAPPage) {
			if (Game.uiController.IAPPage_ID == 1) {
				iap = IAP_SITUATION.Insufficient_Club;
			}else if (Game.uiController.IAPPage_ID == 2) {
				iap = IAP_SITUATION.Insufficient_Hat;
			}else if (Game.uiController.IAPPage_ID == 3) {
				iap = IAP_SITUATION.Insufficient_Reborn;
			}
		}
		
		t = iap.ToString();
		
		return t;
	}

}
