/*
 * Keeps achievement flags, the task banner, the main-page coin reward, in-game button states and
 * the purchase promotion labels in step with game data held by Game.gameDataManager. The Fun3 to
 * Fun38 methods each test one condition against the last run's floors, coins or score, item levels
 * or other counters, and mark the achievement at index whichChengJiuItem as done.
 * whichChengJiuItem is shared state chosen elsewhere, so it must point at the right entry before
 * the matching check runs. Most other methods switch objects between layer 8 and layer 10, often
 * together with enabling or disabling their collider, as game state or downloaded switches change.
 * SetIAPPormotion parses a switch string into wwwRecord and then calls IAP_Text_PromotionOn or
 * IAP_Text_PromotionOff.
 */
using UnityEngine;
public partial class UIControler : MonoBehaviour {
	/// <summary>
	/// Passes once the last run reached 80 floors, so 79 fails and 80 passes. Like every check here
	/// it only ever sets the flag to true and never clears it, and the -1 guard skips the write
	/// when no achievement slot is selected.
	/// </summary>
	public void Fun3(){
		if (Game.gameDataManager.lastPlayFloorsNum >= 80) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	
	}
	
	/// <summary>
	/// The floor checks differ only in threshold: 80, 101, 127, 160, 200, 300, 400, 1100 and 2000
	/// floors. Each compares with &gt;=.
	/// </summary>
	public void Fun4(){
		if (Game.gameDataManager.lastPlayFloorsNum >= 101) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	public void Fun5(){
		if (Game.gameDataManager.lastPlayFloorsNum >= 127) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	public void Fun6(){
		if (Game.gameDataManager.lastPlayFloorsNum >= 160) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	/// <summary>
	/// The coin checks use lastPlayCoinsNum with the thresholds 100, 300, 500, 800, 1100, 2000,
	/// 4000, 8000 and 16000.
	/// </summary>
	public void Fun7(){
		if (Game.gameDataManager.lastPlayCoinsNum >= 100) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	/// <summary>
	/// The score checks use lastPlayScore with the thresholds 10000, 100000, 1000000, 5000000,
	/// 10000000, 50000000, 100000000, 200000000, 500000000 and 1000000000.
	/// </summary>
	public void Fun8(){
		if (Game.gameDataManager.lastPlayScore >= 10000) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	public void Fun9(){
		if (Game.gameDataManager.lastPlayFloorsNum >= 200) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	public void Fun10(){
		if (Game.gameDataManager.lastPlayCoinsNum >= 300) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	public void Fun11(){
		if (Game.gameDataManager.lastPlayScore >= 100000) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	/// <summary>
	/// Passes only when all four item levels are at least 1. A single item at level 0 blocks it.
	/// </summary>
	public void Fun12(){
		if(Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel >=1 
			&& Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel >=1
			&& Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel >=1
			&& Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel >=1
			){
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	/// <summary>
	/// Scans the first four entries of use4DaoJu and returns at the first false one, so the flag is
	/// set only when all four are true. The array must hold at least four entries.
	/// </summary>
	public void Fun13(){
		for (int i=0; i<4; i++) {
			if(!Game.gameDataManager.use4DaoJu[i]){
				return;
			}
		}
		if (whichChengJiuItem != -1)
			Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
	}
	public void Fun14(){
		if (Game.gameDataManager.lastPlayFloorsNum >= 300) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	public void Fun15(){
		if (Game.gameDataManager.lastPlayCoinsNum >= 500) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	public void Fun16(){
		if (Game.gameDataManager.lastPlayScore >= 1000000) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	public void Fun17(){
		if (Game.gameDataManager.lastPlayCoinsNum >= 800) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	/// <summary>
	/// Both usage counters must be above zero, so each of the two items has to have been used at
	/// least once.
	/// </summary>
	public void Fun18(){
		if (Game.gameDataManager.gameData.scatteredData.useJieZuXianDeng>0&&
			Game.gameDataManager.gameData.scatteredData.usePingBuQingYun>0	
			) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	public void Fun19(){
		if (Game.gameDataManager.lastPlayFloorsNum >= 400) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	public void Fun20(){
		if (Game.gameDataManager.lastPlayScore >= 5000000) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	/// <summary>
	/// Tests chongWanNum instead of a per-run stat, at a threshold of 8.
	/// </summary>
	public void Fun21(){
		if(Game.gameDataManager.chongWanNum >= 8){
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	public void Fun22(){
		if(Game.gameDataManager.lastPlayScore >= 10000000){
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	public void Fun23(){
		if(Game.gameDataManager.lastPlayCoinsNum >= 1100){
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	/// <summary>
	/// Combines two conditions. useFlyCount must be exactly 0 and the score must reach 10000000, so
	/// a run that scored 12000000 with one fly use fails.
	/// </summary>
	public void Fun24(){
		if(Game.gameDataManager.useFlyCount == 0
			&& Game.gameDataManager.lastPlayScore >= 10000000
			){
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	/// <summary>
	/// Uses equality rather than &gt;=, so all four item levels must read exactly 5 at the moment
	/// of the check.
	/// </summary>
	public void Fun25(){
		if(Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel == 5 
			&& Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel == 5
			&& Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel == 5
			&& Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel == 5
			){
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	/// <summary>
	/// Reads entry 1 of nameAndStateArray, so that array needs at least two entries. It passes when
	/// that entry's usingState is 1 or more.
	/// </summary>
	public void Fun26(){
		if(Game.gameDataManager.gameData.characterData.nameAndStateArray[1].usingState >= 1
			){
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	public void Fun27(){
		if(Game.gameDataManager.lastPlayScore >= 50000000){
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}

	public void Fun28(){
		if(Game.gameDataManager.lastPlayCoinsNum >= 2000){
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}

	/// <summary>
	/// Passes on the dingZhiMaoZi flag alone, with no numeric threshold.
	/// </summary>
	public void Fun29(){
		if(Game.gameDataManager.dingZhiMaoZi){
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	public void Fun30(){
		if (Game.gameDataManager.lastPlayFloorsNum >= 1100) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	public void Fun31(){
		if (Game.gameDataManager.lastPlayCoinsNum >= 4000) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	public void Fun32(){
		if (Game.gameDataManager.lastPlayCoinsNum >= 8000) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	public void Fun33(){
		if (Game.gameDataManager.lastPlayScore >= 100000000) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	public void Fun34(){
		if (Game.gameDataManager.lastPlayCoinsNum >= 16000) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	public void Fun35(){
		if (Game.gameDataManager.lastPlayFloorsNum >= 2000) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	public void Fun36(){
		if (Game.gameDataManager.lastPlayScore >= 200000000) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	public void Fun37(){
		if (Game.gameDataManager.lastPlayScore >= 500000000) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	public void Fun38(){
		if (Game.gameDataManager.lastPlayScore >= 1000000000) {
			if (whichChengJiuItem != -1)
				Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList [whichChengJiuItem] = true;
		}
	}
	
	/// <summary>
	/// Calls taskData.SetTask first, because the title, floor count and task name below are all
	/// read through taskData.currentTaskIndex. The text comes from ConstantData tables indexed by
	/// the system language.
	/// </summary>
	public void SetTaskData(bool isCoinType)
	{
		tiShiRulerAndJianTou.gameObject.SetActiveRecursively(true);
		taskData.SetTask(isCoinType);
		isTaskPageShowing = true;
		// posX and posY are shared fields, and OnPressedMainPageMoney also writes them. Here the
		// page is placed off to the left, and the tween then moves it right by 294 scaled units
		// over 0.3 s. At a ratio of 1 it slides from x = -468 to x = -174.
		posX = -468f * screen_X_Ratio_Pos ;
		posY = -92f * screen_Y_Ratio_Pos ;
		taskPage.transform.localPosition = new Vector3(posX,posY,2);
		iTween.MoveBy(taskPage.gameObject,iTween.Hash("amount", new Vector3(294f * screen_X_Ratio_Pos,0,0),"time",.3f,"easetype", iTween.EaseType.easeInOutExpo));
		UIButton title = (UIButton)taskPage.transform.FindChild("Title").GetComponent("UIButton");
		GameObject jinBiShu = taskPage.transform.FindChild("JinBiShu").gameObject;
		// Hides the coin-count child and shows the score text. The banner therefore always shows
		// the task's floor value, whichever task type was requested.
		jinBiShu.SetActiveRecursively(false);
		SpriteText fenShuNum = taskPage.transform.FindChild("FenShuText").GetComponent<SpriteText>();
		fenShuNum.gameObject.active = true;
		
		
		title.Text = ConstantData.languageList[LanguageIndex.QuDeRenWu].text[(int)Game.systemLanguage];
		string fenShu = ConstantData.taskData[(int)Game.systemLanguage].taskList[taskData.currentTaskIndex].floor.ToString();
		fenShuNum.Text = fenShu;
		string taskName = ConstantData.taskData[(int)Game.systemLanguage].taskList[taskData.currentTaskIndex].name;
		SpriteText name = taskPage.transform.FindChild("TaskName").GetComponent<SpriteText>();
		name.Text = taskName;
	}
	
	public void DeactiveBlackPage(){
			blackPage.gameObject.SetActiveRecursively(false);
	}
	public void ActiveBlackPage(){
			blackPage.gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Both branches reset the object's material colour to grey at full alpha. Only the true branch
	/// also makes the object the flash target and restarts the 1.6 s cycle that Flash counts down.
	/// </summary>
	public void SetFlash(bool isFlash, GameObject x){
		if (isFlash) {
			x.renderer.material.color = new Color(0.5f,0.5f,0.5f,1f);
			flashObj = x;
			flashTime = 1.6f;
		} else {
			x.renderer.material.color = new Color(0.5f,0.5f,0.5f,1f);
		}
	}
	
	
	/// <summary>
	/// Uses Time.deltaTime, so it is meant to run once per frame. flashObj must already be set by
	/// SetFlash(true, ...), because every branch dereferences it.
	/// </summary>
	public void Flash(){
		if (flashTime > 0) {
			flashTime -= Time.deltaTime;
			// During the first 0.4 s of the 1.6 s cycle, alpha drops by 2 per second, about 0.8 in
			// total. During the next 0.4 s it rises by about the same amount. For the remaining
			// 0.8 s the colour is left as is.
			if (flashTime > 1.2f) {
				flashObj.renderer.sharedMaterial.color = new Color(flashObj.renderer.material.color.r,flashObj.renderer.material.color.g,
					flashObj.renderer.material.color.b,flashObj.renderer.material.color.a - 2 * Time.deltaTime);
			} else if (flashTime > 0.8f) {
				flashObj.renderer.sharedMaterial.color = new Color(flashObj.renderer.material.color.r,flashObj.renderer.material.color.g,
					flashObj.renderer.material.color.b,flashObj.renderer.material.color.a + 2 * Time.deltaTime);
			}
			
			
		} else {
			// When the timer runs out it restarts at 1.6 and the colour is reset to grey at full
			// alpha, so the flash repeats until something else stops calling Flash.
			flashTime = 1.6f;
			flashObj.renderer.material.color = new Color(0.5f,0.5f,0.5f,1f);
		}
	}
	
	
	/// <summary>
	/// Works only while hasGotMainPageMoney is false. That flag is set and the money added in this
	/// same call, so a second press during the 0.5 s delay plus 0.2 × timeScale s tween grants
	/// nothing. At timeScale 1 that window is 0.7 s.
	/// </summary>
	public void OnPressedMainPageMoney(){
		if (!Game.gameDataManager.gameData.wwwData.hasGotMainPageMoney) {
			// Tells OnPressedMainPageMoney_Finished that the GetCoin object should be destroyed
			// when the tween ends.
			isPendingMainPageMoneyBtDestroy = true;
			
			SpriteText txt = (gameMainPage.transform.FindChild("GetCoin/txt")).GetComponent<SpriteText>();
			txt.Text = ConstantData.languageList[98].text[(int)Game.systemLanguage];
			posX = 468f * screen_X_Ratio_Pos;
			posY = 35f * screen_Y_Ratio_Pos;
			// The button keeps its current z while moving to (468, 35) times the screen ratios.
			// When the tween completes it calls OnPressedMainPageMoney_Finished on this object.
			iTween.MoveTo(gameMainPage.transform.FindChild("GetCoin").gameObject,
				iTween.Hash("position",new Vector3(posX,posY,gameMainPage.transform.FindChild("GetCoin").position.z),
				"delay",0.5f,"time",0.2f * Time.timeScale,
				"easetype",iTween.EaseType.linear,
				"onComplete","OnPressedMainPageMoney_Finished",
				"onCompleteTarget",gameObject));
			
			Game.gameDataManager.gameData.wwwData.hasGotMainPageMoney = true;  
			Game.gameDataManager.AddMoney(Game.gameDataManager.gameData.wwwData.mainPageMoney);
		}
	}
	/// <summary>
	/// Destroys the GetCoin object only while the pending flag is set, and clears the flag first. A
	/// repeated completion callback therefore does nothing.
	/// </summary>
	public void OnPressedMainPageMoney_Finished(){
		if (isPendingMainPageMoneyBtDestroy) {
			isPendingMainPageMoneyBtDestroy = false;
			DestroyImmediate (gameMainPage.transform.FindChild("GetCoin").gameObject);
		}
	}
	
	/// <summary>
	/// The null checks matter because OnPressedMainPageMoney_Finished may already have destroyed
	/// GetCoin. The show path pairs layer 8 with an enabled collider on the button and its text
	/// children. The hide path pairs layer 10 with a disabled collider.
	/// </summary>
	public void SetMainPageMoneyVisible(bool show){
		if (show) {
			if (gameMainPage.transform.FindChild("GetCoin") != null) {
				(gameMainPage.transform.FindChild("GetCoin")).collider.enabled = true;
				(gameMainPage.transform.FindChild("GetCoin")).gameObject.layer = 8;
				(gameMainPage.transform.FindChild("GetCoin/txt")).gameObject.layer = 8;
				(gameMainPage.transform.FindChild("GetCoin/TotalCoins")).gameObject.layer = 8;
				(gameMainPage.transform.FindChild("GetCoin/TotalCoins/txt")).gameObject.layer = 8;
			}

		} else {
		
			// Any exception in the hide path is swallowed. If a child path such as GetCoin/txt is
			// missing, the layers after it stay unchanged without an error. The show path has no
			// such guard.
			try{
			if (gameMainPage.transform.FindChild("GetCoin") != null) {
				(gameMainPage.transform.FindChild("GetCoin")).collider.enabled = false;
				(gameMainPage.transform.FindChild("GetCoin")).gameObject.layer = 10;
				(gameMainPage.transform.FindChild("GetCoin/txt")).gameObject.layer = 10;
				(gameMainPage.transform.FindChild("GetCoin/TotalCoins")).gameObject.layer = 10;
				(gameMainPage.transform.FindChild("GetCoin/TotalCoins/txt")).gameObject.layer = 10;
			}
			}catch{}

		}
	}
	
	
	/// <summary>
	/// The buttons and the first two hat bar children, plus the grandchild under child 1, go to
	/// layer 8 only in the Gaming, Invincible and CountDownTimer states. Every other state puts
	/// them on layer 10.
	/// </summary>
	public void UpdatePlayingUI(){
		if (Game.gameState != eGameState.GameState_Gaming
			&& Game.gameState != eGameState.GameState_Invincible
			&& Game.gameState != eGameState.GameState_CountDownTimer) {
			coinNumBtn.gameObject.layer = 10;
			(coinNumBtn.transform.GetChild(0)).gameObject.layer = 10;
			
			jieZuXianDengBtn.gameObject.layer = 10;
			(jieZuXianDengBtn.transform.GetChild(0)).gameObject.layer = 10;
			pingBuQingYunBtn.gameObject.layer = 10;
			(pingBuQingYunBtn.transform.GetChild(0)).gameObject.layer = 10;
			pauseButton.gameObject.layer = 10;
			
			gameHatBarPage.transform.GetChild(0).gameObject.layer = 10;
			gameHatBarPage.transform.GetChild(1).gameObject.layer = 10;
			gameHatBarPage.transform.GetChild(1).GetChild(0).gameObject.layer = 10;
		}else{
			coinNumBtn.gameObject.layer = 8;
			(coinNumBtn.transform.GetChild(0)).gameObject.layer = 8;
			
			jieZuXianDengBtn.gameObject.layer = 8;
			(jieZuXianDengBtn.transform.GetChild(0)).gameObject.layer = 8;
			pingBuQingYunBtn.gameObject.layer = 8;
			(pingBuQingYunBtn.transform.GetChild(0)).gameObject.layer = 8;
			pauseButton.gameObject.layer = 8;
			gameHatBarPage.transform.GetChild(0).gameObject.layer = 8;
			gameHatBarPage.transform.GetChild(1).gameObject.layer = 8;
			gameHatBarPage.transform.GetChild(1).GetChild(0).gameObject.layer = 8;
		}
	}
	
	/// <summary>
	/// Fills the hat progress bar with 1 minus accumulatedTime divided by keepTime. For example, 3
	/// of 10 seconds gives 0.7. When accumulatedTime is zero or less, the whole bar page is
	/// deactivated instead.
	/// </summary>
	public void UpdateHatBar(){
		if(Game.daoJumManager.GetHatController.accumulatedTime > 0){
			gameHatBarPage.SetActiveRecursively(true);
			UIProgressBar pb=(gameHatBarPage.transform.FindChild("ProgressBar")).GetComponent<UIProgressBar>();
			float cur=(Game.daoJumManager.GetHatController.accumulatedTime/Game.daoJumManager.GetHatController.keepTime);
			pb.Value =1-cur;
		}else{
			gameHatBarPage.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Puts every non-null bonus_Old object on layer 8 and every child of each non-null bonus_New
	/// object on layer 10. This is the opposite of what the switches set in IAP_Text_PromotionOn.
	/// </summary>
	public void IAP_Text_PromotionOff(){
		foreach(GameObject b in bonus_Old){
			if(b!=null)
				b.layer=8;
		}
		foreach(GameObject b in bonus_New){
			if(b!=null){
				for(int pos=0;pos<b.transform.GetChildCount();pos++)
					b.transform.GetChild(pos).gameObject.layer=10;
			}
		}
	}
	
	/// <summary>
	/// Switches 1 to 5 each control a pair of slots, i and i + 5, in bonus_Old and bonus_New.
	/// Switch 6 controls slot 10 only, so both arrays need at least 11 entries, and the text arrays
	/// need 6. Unlike IAP_Text_PromotionOff, this method does not check for null.
	/// </summary>
	public void IAP_Text_PromotionOn(){
		// When the switch is 1, the bonus count is written as "x" plus the number into both label
		// arrays, the old objects go to layer 10 and the new objects' children go to layer 8. Any
		// other switch value reverses the layers and leaves the label text untouched. For example,
		// IAPBonus_Num_id1 = 3 shows "x3".
		if(Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_1 == 1){
			bonusNows[0].Text = "x"+Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id1.ToString();
			bonusNows_club[0].Text = "x"+Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id1.ToString();
			bonus_Old[0].gameObject.layer = 10;
			bonus_Old[5].gameObject.layer = 10;
			for(int pos=0;pos<bonus_New[0].transform.GetChildCount();pos++)
				bonus_New[0].transform.GetChild(pos).gameObject.layer=8;
			for(int pos=0;pos<bonus_New[5].transform.GetChildCount();pos++)
				bonus_New[5].transform.GetChild(pos).gameObject.layer=8;
		}else{
			bonus_Old[0].gameObject.layer = 8;    
			bonus_Old[5].gameObject.layer = 8;    
			for(int pos=0;pos<bonus_New[0].transform.GetChildCount();pos++)
				bonus_New[0].transform.GetChild(pos).gameObject.layer=10;
			for(int pos=0;pos<bonus_New[5].transform.GetChildCount();pos++)
				bonus_New[5].transform.GetChild(pos).gameObject.layer=10;
		}
		
		if(Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_2 == 1){
			bonusNows[1].Text = "x"+Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id2.ToString();
			bonusNows_club[1].Text = "x"+Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id2.ToString();
			bonus_Old[1].gameObject.layer = 10;  
			bonus_Old[6].gameObject.layer = 10;
			for(int pos=0;pos<bonus_New[1].transform.GetChildCount();pos++)
				bonus_New[1].transform.GetChild(pos).gameObject.layer=8;
			for(int pos=0;pos<bonus_New[6].transform.GetChildCount();pos++)
				bonus_New[6].transform.GetChild(pos).gameObject.layer=8;
		}else{
			bonus_Old[1].gameObject.layer = 8;     
			bonus_Old[6].gameObject.layer = 8;    
			for(int pos=0;pos<bonus_New[1].transform.GetChildCount();pos++)
				bonus_New[1].transform.GetChild(pos).gameObject.layer=10;
			for(int pos=0;pos<bonus_New[6].transform.GetChildCount();pos++)
				bonus_New[6].transform.GetChild(pos).gameObject.layer=10;
		}
		
		if(Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_3 == 1){
			bonusNows[2].Text = "x"+Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id3.ToString();
			bonusNows_club[2].Text = "x"+Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id3.ToString();
			bonus_Old[2].gameObject.layer = 10;
			bonus_Old[7].gameObject.layer = 10;
			for(int pos=0;pos<bonus_New[2].transform.GetChildCount();pos++)
				bonus_New[2].transform.GetChild(pos).gameObject.layer=8;
			for(int pos=0;pos<bonus_New[7].transform.GetChildCount();pos++)
				bonus_New[7].transform.GetChild(pos).gameObject.layer=8;
		}else{
			bonus_Old[2].gameObject.layer = 8;       
			bonus_Old[7].gameObject.layer = 8;       
			for(int pos=0;pos<bonus_New[2].transform.GetChildCount();pos++)
				bonus_New[2].transform.GetChild(pos).gameObject.layer=10;
			for(int pos=0;pos<bonus_New[7].transform.GetChildCount();pos++)
				bonus_New[7].transform.GetChild(pos).gameObject.layer=10;
		}
		
		if(Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_4 == 1){
			bonusNows[3].Text = "x"+Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id4.ToString();
			bonusNows_club[3].Text = "x"+Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id4.ToString();
			bonus_Old[3].gameObject.layer = 10;
			bonus_Old[8].gameObject.layer = 10;
			for(int pos=0;pos<bonus_New[3].transform.GetChildCount();pos++)
				bonus_New[3].transform.GetChild(pos).gameObject.layer=8;
			for(int pos=0;pos<bonus_New[8].transform.GetChildCount();pos++)
				bonus_New[8].transform.GetChild(pos).gameObject.layer=8;
		}else{
			bonus_Old[3].gameObject.layer = 8;         
			bonus_Old[8].gameObject.layer = 8;         
			for(int pos=0;pos<bonus_New[3].transform.GetChildCount();pos++)
				bonus_New[3].transform.GetChild(pos).gameObject.layer=10;
			for(int pos=0;pos<bonus_New[8].transform.GetChildCount();pos++)
				bonus_New[8].transform.GetChild(pos).gameObject.layer=10;
		}
		
		if(Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_5 == 1){
			bonusNows[4].Text = "x"+Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id5.ToString();
			bonusNows_club[4].Text = "x"+Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id5.ToString();
			bonus_Old[4].gameObject.layer = 10;
			bonus_Old[9].gameObject.layer = 10;
			for(int pos=0;pos<bonus_New[4].transform.GetChildCount();pos++)
				bonus_New[4].transform.GetChild(pos).gameObject.layer=8;
			for(int pos=0;pos<bonus_New[9].transform.GetChildCount();pos++)
				bonus_New[9].transform.GetChild(pos).gameObject.layer=8;
		}else{
			bonus_Old[4].gameObject.layer = 8;    
			bonus_Old[9].gameObject.layer = 8;    
			for(int pos=0;pos<bonus_New[4].transform.GetChildCount();pos++)
				bonus_New[4].transform.GetChild(pos).gameObject.layer=10;
			for(int pos=0;pos<bonus_New[9].transform.GetChildCount();pos++)
				bonus_New[9].transform.GetChild(pos).gameObject.layer=10;
		}
		
		if(Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_6 == 1){
			bonusNows[5].Text = "x"+Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id6.ToString();
			bonusNows_club[5].Text = "x"+Game.gameDataManager.gameData.wwwRecord.IAPBonus_Num_id6.ToString();
			bonus_Old[10].gameObject.layer = 10;
			for(int pos=0;pos<bonus_New[10].transform.GetChildCount();pos++)
				bonus_New[10].transform.GetChild(pos).gameObject.layer=8;
		}else{
			bonus_Old[10].gameObject.layer = 8;         
			for(int pos=0;pos<bonus_New[10].transform.GetChildCount();pos++)
				bonus_New[10].transform.GetChild(pos).gameObject.layer=10;
		}
	}
	
	/// <summary>
	/// Parses show with bool.Parse, which accepts "true" or "false" in any letter case and throws
	/// FormatException on other text. Each of the six pages is updated only if it has a MoreGames
	/// child.
	/// </summary>
	public void SetMoreGame(string show){
		if (gameMainPage.transform.FindChild("MoreGames") != null) {
			SetMoreGameSub((gameMainPage.transform.FindChild("MoreGames")).gameObject, bool.Parse(show));
		}
		if (pausePage.transform.FindChild("MoreGames") != null) {
			SetMoreGameSub((pausePage.transform.FindChild("MoreGames")).gameObject, bool.Parse(show));
		}
		if (gameOverPage.transform.FindChild("MoreGames") != null) {
			SetMoreGameSub((gameOverPage.transform.FindChild("MoreGames")).gameObject, bool.Parse(show));
			}
		if (gameClubPage.transform.FindChild("MoreGames") != null) {
			SetMoreGameSub((gameClubPage.transform.FindChild("MoreGames")).gameObject, bool.Parse(show));
		}
		if (gameChengJiuAndChengJiPage.transform.FindChild("MoreGames") != null) {
			SetMoreGameSub((gameChengJiuAndChengJiPage.transform.FindChild("MoreGames")).gameObject, bool.Parse(show));
		}
		if (gameOptionsPage.transform.FindChild("MoreGames") != null) {
			SetMoreGameSub((gameOptionsPage.transform.FindChild("MoreGames")).gameObject, bool.Parse(show));
		}
	}
	/// <summary>
	/// The string must hold at least seven digit characters. Character 0 is the master switch, and
	/// characters 1 to 6 become IAPBonus_Switch_1 to IAPBonus_Switch_6. A non-digit throws
	/// FormatException and a shorter string throws IndexOutOfRangeException, in either case partway
	/// through the assignments.
	/// </summary>
	public void SetIAPPormotion(string iapPormotionSwitch){
		Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_1 = 
			int.Parse(iapPormotionSwitch[1].ToString()) ;
		Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_2 = 
			int.Parse(iapPormotionSwitch[2].ToString()) ;
		Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_3 = 
			int.Parse(iapPormotionSwitch[3].ToString()) ;
		Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_4 = 
			int.Parse(iapPormotionSwitch[4].ToString()) ;
		Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_5 = 
			int.Parse(iapPormotionSwitch[5].ToString()) ;
		Game.gameDataManager.gameData.wwwRecord.IAPBonus_Switch_6 = 
			int.Parse(iapPormotionSwitch[6].ToString()) ;
		
		
		// The six switches are stored even when the master digit is 0. For "1101001", the master
		// is 1, so IAP_Text_PromotionOn runs with switches 1, 0, 1, 0, 0, 1. The call goes through
		// Game.uiController rather than this instance directly.
		if(int.Parse(iapPormotionSwitch[0].ToString()) > 0){
			Game.uiController.IAP_Text_PromotionOn();
		}else{
			Game.uiController.IAP_Text_PromotionOff();
		}
	}
	
	
	/// <summary>
	/// Changes the collider and layer together: enabled with layer 8, or disabled with layer 10. It
	/// applies the layer to the object and its first child, so obj must have at least one child.
	/// </summary>
	void SetMoreGameSub(GameObject obj, bool show){
			if (show) {
					obj.collider.enabled = true;
					obj.layer = 8;
					obj.transform.GetChild(0).gameObject.layer = 8;
			}else{
				obj.collider.enabled = false;
				obj.layer = 10;
				obj.transform.GetChild(0).gameObject.layer = 10;
			}
	}
}
