/*
 * Handles the button presses of the shop, the character club, the in-game fly items and the two
 * achievement tabs, and keeps the achievement list and the task progress banner up to date. Coin
 * purchases follow one pattern: compare the stored coin total with a price from ConstantData,
 * deduct it and raise a level or count, refresh the affected views, then Save. When coins are
 * short, they open the IAP page instead. Character selection demotes every in-use entry to state 1
 * and marks the chosen name as 2. UpdateAchieveView sets the shared whichChengJiuItem before
 * starting each achievement callback by name, and the task banner plays as a chain of iTween
 * onComplete calls.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

public partial class UIControler : MonoBehaviour
{
	//*********************************************
	public void OnPressedCiTieUpgradeBtn()
	{
        Game.audioManager.PlayButtonPressedMusic();
		// currentLevel doubles as the index into the price array: at level 2 the cost is
		// ciTieNeedCoins[2], and a successful press raises the level to 3.
		int currentLevel = Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel;
		// Level 5 is the cap, so the price array is only read at indices 0 to 4. At the cap the
		// press does nothing beyond the sound already played.
		if(currentLevel < 5)
		{
			int currentCoinsNum = Game.gameDataManager.gameData.scatteredData.currentTotalCoins;
			
			if(currentCoinsNum >= ConstantData.ciTieNeedCoins[currentLevel])
			{
				// Coins are taken and the level raised before the views refresh, so
				// UpdateCiTieItemView and UpdateShopTotalCoinsNum read the new values.
				Game.gameDataManager.gameData.scatteredData.currentTotalCoins -= ConstantData.ciTieNeedCoins[currentLevel];
				Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel++;
			
				UpdateCiTieItemView();
				UpdateShopTotalCoinsNum();
			
				// Save runs only after a completed purchase; nothing is written when the player is
				// short of coins.
				Game.gameDataManager.Save();
			}
			else
			{
				// With too few coins the player is sent to the IAP page and coins and level stay
				// unchanged.
				OnPressedIAPPage(1);
			}
		}
	}
	
	public void OnPressedMaoZiUpgradeBtn()
	{
        Game.audioManager.PlayButtonPressedMusic();
		// Same steps as OnPressedCiTieUpgradeBtn, with maoZiLevel and hatNeedCoins and the same
		// cap of 5.
		int currentLevel = Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel;
		if(currentLevel < 5)
		{
			int currentCoinsNum = Game.gameDataManager.gameData.scatteredData.currentTotalCoins;
			if(currentCoinsNum >= ConstantData.hatNeedCoins[currentLevel])
			{
				Game.gameDataManager.gameData.scatteredData.currentTotalCoins -= ConstantData.hatNeedCoins[currentLevel];
				Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel++;

				UpdateMaoZiItemView();
				UpdateShopTotalCoinsNum();

				Game.gameDataManager.Save();
			}
			else
			{
				OnPressedIAPPage(1);
			}
		}
	}

	public void OnPressedHuoJianBeiBaoUpgradeBtn()
	{
        Game.audioManager.PlayButtonPressedMusic();
		// Same steps as OnPressedCiTieUpgradeBtn, with huoJianBeiBaoLevel and
		// huoJianBeiBaoNeedCoins and the same cap of 5.
		int currentLevel = Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel;
		if(currentLevel < 5)
		{
			int currentCoinsNum = Game.gameDataManager.gameData.scatteredData.currentTotalCoins;
			
			if(currentCoinsNum >= ConstantData.huoJianBeiBaoNeedCoins[currentLevel])
			{
				Game.gameDataManager.gameData.scatteredData.currentTotalCoins -= ConstantData.huoJianBeiBaoNeedCoins[currentLevel];
				Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel++;
				
				UpdateHuoJianBeiBaoItemView();
				UpdateShopTotalCoinsNum();
				
				Game.gameDataManager.Save();
			}
			else
			{
				OnPressedIAPPage(1);
			}
		}
	}
	//*********************************************
	public void OnPressedChengJiBackBtn()
	{
        Game.audioManager.PlayButtonPressedMusic();
        // Before the slide-out starts, this shows a banner ad through internalAMW, brings back the
        // main page and calls CalculateStoreNum.
        internalAMW.ShowBannerAd(0);
        ShowMainPageNow();
        CalculateStoreNum();
		// The page slides to y = 1000 scaled by screen_Y_Ratio_Pos. It is deactivated only in
		// MoveAchievementsComplete when the 0.5 s tween ends, so it stays visible while moving.
		posY = 1000*screen_Y_Ratio_Pos;
		iTween.MoveTo(gameChengJiuAndChengJiPage,iTween.Hash("position",new Vector3(0,posY,-9006),"easeType",iTween.EaseType.easeOutExpo,"time",0.5f,
		                                                     "onComplete","MoveAchievementsComplete","onCompleteTarget",gameObject));
        // The main page is activated at once, while the achievements page is still sliding away.
        gameMainPage.SetActiveRecursively(true);

        // With this state both tab buttons ignore presses, since each one acts only in one of the
        // two page states.
        Game.gameState = eGameState.GameState_ShowMainPage;

        // With Chinese as the system language, MessageCenter is hidden again, because the
        // recursive activation above switches on every child of the main page.
        if (Game.systemLanguage == eSYSTEMLANGUAGE.Chinese) 
        {
            gameMainPage.transform.FindChild("MessageCenter").gameObject.SetActiveRecursively(false);
        }
	}
	
	void MoveAchievementsComplete ()
	{
		// Runs as the onComplete of the tween in OnPressedChengJiBackBtn. Deactivating earlier
		// would hide the page before its slide ends.
		gameChengJiuAndChengJiPage.SetActiveRecursively(false);
	}
	
	public void OnPressedChengJiBtn()
	{
        Game.audioManager.PlayButtonPressedMusic();
		// Acts only while the other tab is showing, so pressing the tab that is already open just
		// plays the sound.
		if(Game.gameState == eGameState.GameState_ShowChengJiuPage)
		{
			Game.gameState = eGameState.GameState_ShowAchievementsPage;

			// The arrow moves to x = -19 scaled, under this tab. OnPressedChengJiuBtn moves it to
			// x = 215 for the other tab, at the same y.
			posX = -19*screen_X_Ratio_Pos;
			posY = -357*screen_Y_Ratio_Pos*ScaleRate;
            iTween.MoveTo(gameChengJiuAndChengJiPage.transform.FindChild("JianTou").gameObject,iTween.Hash("position",new Vector3(posX,posY,-9020),"easeType",iTween.EaseType.easeOutExpo,"time",0.2f));

			// The tab contents swap at once while the arrow is still moving over 0.2 s.
			gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiuPage").gameObject.SetActiveRecursively(false);
			gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiPage").gameObject.SetActiveRecursively(true);
		}
	}
	//*********************************************
	public void OnPressedJieZuXianDengBtn()
	{
        Game.audioManager.PlayButtonPressedMusic();
		// Fly items work only mid-game and not while the player is falling. The sound plays even
		// when this returns early.
		if(Game.gameState != eGameState.GameState_Gaming || Game.playerController.IsFalling)  return;
		
		// Each use consumes one item from the stored count; with a count of 0 the press does
		// nothing.
		if(Game.gameDataManager.gameData.zhuangBeiCount.jieZuXianDeng >= 1)
		{
			Game.gameDataManager.gameData.zhuangBeiCount.jieZuXianDeng--;
			
			// Both fly buttons are hidden, not just this one, so the other item cannot be
			// triggered on top of this flight.
			jieZuXianDengBtn.gameObject.SetActiveRecursively(false);
			pingBuQingYunBtn.gameObject.SetActiveRecursively(false);
			
			// The use flag is set before Save, so it is written together with the reduced item
			// count.
			Game.gameDataManager.gameData.scatteredData.useJieZuXianDeng = 1;
			Game.gameDataManager.useFlyCount++;
			Game.gameDataManager.Save();
			
			UpdateJieZuXianDengView();

			//设置飞到指定楼层的飞行状态
			Game.infiniteWallManager.SetSafeLandFloorCount(ConstantData.jieZuXianDengFlyFloorNum);
			// The floor target from ConstantData is handed to infiniteWallManager before
			// InitializeFlyState starts the flight.
			Game.playerController.InitializeFlyState();

			// lastPlayFactor is 2 for this item and 3 for OnPressedPingBuQingYunBtn.
			Game.gameDataManager.lastPlayFactor = 2;
		}
	}
	
	public void OnPressedPingBuQingYunBtn()
	{
        Game.audioManager.PlayButtonPressedMusic();
        // Mirror of OnPressedJieZuXianDengBtn using the pingBuQingYun count, flag and floor
        // number, with lastPlayFactor 3.
        if (Game.gameState != eGameState.GameState_Gaming || Game.playerController.IsFalling)  return;

		if(Game.gameDataManager.gameData.zhuangBeiCount.pingBuQingYun >= 1)
		{
			Game.gameDataManager.gameData.zhuangBeiCount.pingBuQingYun--;
			
			jieZuXianDengBtn.gameObject.SetActiveRecursively(false);
			pingBuQingYunBtn.gameObject.SetActiveRecursively(false);
			
			Game.gameDataManager.gameData.scatteredData.usePingBuQingYun = 1;
			Game.gameDataManager.useFlyCount++;
			Game.gameDataManager.Save();
			
			UpdatePingBuQingYunView();

			//设置飞到指定楼层的飞行状态
			Game.infiniteWallManager.SetSafeLandFloorCount(ConstantData.pingBuQingYunFlyFloorNum);
			Game.playerController.InitializeFlyState();

			Game.gameDataManager.lastPlayFactor = 3;
		}
	}
    //***********************************************
    public void OnPressedJieZuXianDengBuyBtn()
	{
        Game.audioManager.PlayButtonPressedMusic();
        int currentCoinsNum = Game.gameDataManager.gameData.scatteredData.currentTotalCoins;
		// Fly items are bought one at a time at a fixed price; the code sets no upper limit on the
		// stored count. A failed check opens the IAP page.
		if(currentCoinsNum >= ConstantData.jieZuXianDengNeedCoins)
		{
			Game.gameDataManager.gameData.scatteredData.currentTotalCoins -= ConstantData.jieZuXianDengNeedCoins;
			Game.gameDataManager.gameData.zhuangBeiCount.jieZuXianDeng++;
			
			UpdateJieZuXianDengView();
			UpdateShopTotalCoinsNum();
			
			Game.gameDataManager.Save();
		}
		else
		{
			OnPressedIAPPage(1);
        }
    }
	
	public void OnPressedPingBuQingYunBuyBtn()
	{
        Game.audioManager.PlayButtonPressedMusic();
        int currentCoinsNum = Game.gameDataManager.gameData.scatteredData.currentTotalCoins;
		// Same as OnPressedJieZuXianDengBuyBtn, using pingBuQingYunNeedCoins and the pingBuQingYun
		// count.
		if(currentCoinsNum >= ConstantData.pingBuQingYunNeedCoins)
		{
			Game.gameDataManager.gameData.scatteredData.currentTotalCoins -= ConstantData.pingBuQingYunNeedCoins;
			Game.gameDataManager.gameData.zhuangBeiCount.pingBuQingYun++;

			UpdatePingBuQingYunView();
			UpdateShopTotalCoinsNum();
			
			Game.gameDataManager.Save();
		}
		else
		{
			OnPressedIAPPage(1);
		}
	}
	//****************************************************
	public void OnPressedFangNuUnlockBtn()
	{
        Game.audioManager.PlayButtonPressedMusic();
        // The label path is fixed. If it is not found in the club list, the press ends here with
        // no state change.
        Transform upGradeTextTransform = gameClubPage.transform.FindChild("GameClubScrollList/Mover/JueSeFangNuItem/UpgradeText");
		if(upGradeTextTransform == null)	return;
		
		SpriteText upgradeSpriteText = (SpriteText)upGradeTextTransform.GetComponent("SpriteText");
		
		// Slot 0 is tested here, but the loop below chooses the character by matching its name.
		// This entry has no purchase path: only state 1 leads to selection.
		int index = 0;
		if(Game.gameDataManager.gameData.characterData.nameAndStateArray[index].usingState == 1)
		{
			upgradeSpriteText.Text = ConstantData.languageList[(int)eLanguage.IN_USE].text[(int)Game.systemLanguage];
			
			// Every entry in state 2 drops to 1 and the entry named FangNu becomes 2. The demotion
			// check runs first in each pass, so a matching entry that was already 2 ends at 2
			// again.
			for(int i = 0; i < Game.gameDataManager.gameData.characterData.nameAndStateArray.Length; i++)
			{
				if(Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState == 2)
				{
					Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = 1;
				}
				if(Game.gameDataManager.gameData.characterData.nameAndStateArray[i].name == "FangNu")
				{
					// currentCharacter.name is updated in the same pass, before
					// UpdatePlayerAvartarView and UpdateJueSeView refresh the club and avatar.
					Game.gameDataManager.currentCharacter.name = "FangNu";
					Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = 2;
				}
			}
			
			UpdatePlayerAvartarView();
			UpdateJueSeView();
			
			// Save follows the view refresh; this path never touches coins.
			Game.gameDataManager.Save();
		}
	}
	
	public void OnPressedYiZuUnlockBtn()
	{
        Game.audioManager.PlayButtonPressedMusic();
        Transform upGradeTextTransform = gameClubPage.transform.FindChild("GameClubScrollList/Mover/JueSeYiZuItem/UpgradeText");
		if(upGradeTextTransform == null)	return;
		
		SpriteText upgradeSpriteText = (SpriteText)upGradeTextTransform.GetComponent("SpriteText");
		
		// For slot 1, state 0 means the character must still be bought with coins, and state 1
		// means it is owned and only needs selecting.
		int index = 1;
		if(Game.gameDataManager.gameData.characterData.nameAndStateArray[index].usingState == 0)
		{
			// Equal is enough: with exactly yiZuUnlockNeedCoins coins the purchase succeeds and
			// leaves 0.
			if(ConstantData.yiZuUnlockNeedCoins <= Game.gameDataManager.gameData.scatteredData.currentTotalCoins)
			{
				Game.gameDataManager.gameData.scatteredData.currentTotalCoins -= ConstantData.yiZuUnlockNeedCoins;
				
				// Coins are saved straight after the deduction, before selection, and Save runs
				// again at the end of this branch.
				Game.gameDataManager.Save();
				UpdateShopTotalCoinsNum();
				
				upgradeSpriteText.Text = ConstantData.languageList[(int)eLanguage.IN_USE].text[(int)Game.systemLanguage];
				
				for(int i = 0; i < Game.gameDataManager.gameData.characterData.nameAndStateArray.Length; i++)
				{
					if(Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState == 2)
					{
						Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = 1;
					}
					if(Game.gameDataManager.gameData.characterData.nameAndStateArray[i].name == "YiZu")
					{
						Game.gameDataManager.currentCharacter.name = "YiZu";
						Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = 2;
					}
				}
				
				UpdatePlayerAvartarView();
				UpdateJueSeView();
                // UpdateJueSeCoins runs only on this purchase path, not when an owned character is
                // merely selected.
                UpdateJueSeCoins();
				
				Game.gameDataManager.Save();
			}
			else
			{
				OnPressedIAPPage(1);
			}
		}
		// After a purchase the slot is already 2, so this block is skipped. It runs only for an
		// owned character that was not in use.
		if(Game.gameDataManager.gameData.characterData.nameAndStateArray[index].usingState == 1)
		{
			upgradeSpriteText.Text = ConstantData.languageList[(int)eLanguage.IN_USE].text[(int)Game.systemLanguage];
			
			for(int i = 0; i < Game.gameDataManager.gameData.characterData.nameAndStateArray.Length; i++)
			{
				if(Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState == 2)
				{
					Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = 1;
				}
				if(Game.gameDataManager.gameData.characterData.nameAndStateArray[i].name == "YiZu")
				{
					Game.gameDataManager.currentCharacter.name = "YiZu";
					Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = 2;
				}
			}
			
			UpdatePlayerAvartarView();
			UpdateJueSeView();
			
			Game.gameDataManager.Save();
		}
	}
	
	public void OnPressedNinJaUnlockBtn()
	{
        Game.audioManager.PlayButtonPressedMusic();
        Transform upGradeTextTransform = gameClubPage.transform.FindChild("GameClubScrollList/Mover/JueSeNinJaItem/UpgradeText");
		if(upGradeTextTransform == null)	return;
		
		SpriteText upgradeSpriteText = (SpriteText)upGradeTextTransform.GetComponent("SpriteText");
		
		// For slot 2 in state 0, the purchase goes through storekit.BuyNinJa. Selection after a
		// completed purchase is done by NinJaPurchaseCallBack.
		int index = 2;
		if(Game.gameDataManager.gameData.characterData.nameAndStateArray[index].usingState == 0)
		{
			storekit.BuyNinJa();
		}
		// The state is read again after the purchase request, so this block runs only if the slot
		// is 1 at this point.
		if(Game.gameDataManager.gameData.characterData.nameAndStateArray[index].usingState == 1)
		{
			upgradeSpriteText.Text = ConstantData.languageList[(int)eLanguage.IN_USE].text[(int)Game.systemLanguage];
			
			for(int i = 0; i < Game.gameDataManager.gameData.characterData.nameAndStateArray.Length; i++)
			{
				if(Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState == 2)
				{
					Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = 1;
				}
				if(Game.gameDataManager.gameData.characterData.nameAndStateArray[i].name == "NinJa")
				{
					Game.gameDataManager.currentCharacter.name = "NinJa";
					Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = 2;
				}
			}
			
			UpdatePlayerAvartarView();
			UpdateJueSeView();
			
			Game.gameDataManager.Save();
		}
	}
	
	/// <summary>
	/// Performs the selection without checking the slot state, unlike OnPressedNinJaUnlockBtn. It
	/// returns early without changes if the label path is missing.
	/// </summary>
	public void NinJaPurchaseCallBack()
	{
		Transform upGradeTextTransform = gameClubPage.transform.FindChild("GameClubScrollList/Mover/JueSeNinJaItem/UpgradeText");
		if(upGradeTextTransform == null)	return;

		SpriteText upgradeSpriteText = (SpriteText)upGradeTextTransform.GetComponent("SpriteText");

		upgradeSpriteText.Text = ConstantData.languageList[(int)eLanguage.IN_USE].text[(int)Game.systemLanguage];

		for(int i = 0; i < Game.gameDataManager.gameData.characterData.nameAndStateArray.Length; i++)
		{
			if(Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState == 2)
			{
				Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = 1;
			}
			if(Game.gameDataManager.gameData.characterData.nameAndStateArray[i].name == "NinJa")
			{
				Game.gameDataManager.currentCharacter.name = "NinJa";
				Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = 2;
			}
		}

		UpdatePlayerAvartarView();
		UpdateJueSeView();

		Game.gameDataManager.Save();
	}
	
	public void OnPressedXingXingUnlockBtn()
	{
        Game.audioManager.PlayButtonPressedMusic();
        Transform upGradeTextTransform = gameClubPage.transform.FindChild("GameClubScrollList/Mover/JueSeXingXingItem/UpgradeText");
		if(upGradeTextTransform == null)	return;
		
		SpriteText upgradeSpriteText = (SpriteText)upGradeTextTransform.GetComponent("SpriteText");
		
		// Slot 3 follows the same flow as OnPressedNinJaUnlockBtn, with storekit.BuyXingXing and
		// XingXingPurchaseCallBack.
		int index = 3;
		if(Game.gameDataManager.gameData.characterData.nameAndStateArray[index].usingState == 0)
		{
			storekit.BuyXingXing();
		}
		if(Game.gameDataManager.gameData.characterData.nameAndStateArray[index].usingState == 1)
		{
			upgradeSpriteText.Text = ConstantData.languageList[(int)eLanguage.IN_USE].text[(int)Game.systemLanguage];
			
			for(int i = 0; i < Game.gameDataManager.gameData.characterData.nameAndStateArray.Length; i++)
			{
				if(Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState == 2)
				{
					Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = 1;
				}
				if(Game.gameDataManager.gameData.characterData.nameAndStateArray[i].name == "XingXing")
				{
					Game.gameDataManager.currentCharacter.name = "XingXing";
					Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = 2;
				}
			}
			
			UpdatePlayerAvartarView();
			UpdateJueSeView();
			
			Game.gameDataManager.Save();
		}
	}
	
	/// <summary>
	/// Same as NinJaPurchaseCallBack, for the entry named XingXing.
	/// </summary>
	public void XingXingPurchaseCallBack()
	{
		Transform upGradeTextTransform = gameClubPage.transform.FindChild("GameClubScrollList/Mover/JueSeXingXingItem/UpgradeText");
		if(upGradeTextTransform == null)	return;
		
		SpriteText upgradeSpriteText = (SpriteText)upGradeTextTransform.GetComponent("SpriteText");
		
		upgradeSpriteText.Text = ConstantData.languageList[(int)eLanguage.IN_USE].text[(int)Game.systemLanguage];
		
		for(int i = 0; i < Game.gameDataManager.gameData.characterData.nameAndStateArray.Length; i++)
		{
			if(Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState == 2)
			{
				Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = 1;
			}
			if(Game.gameDataManager.gameData.characterData.nameAndStateArray[i].name == "XingXing")
			{
				Game.gameDataManager.currentCharacter.name = "XingXing";
				Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState = 2;
			}
		}
		
		UpdatePlayerAvartarView();
		UpdateJueSeView();
		
		Game.gameDataManager.Save();
	}
	//*************************************************
	public void UpdateAchieveView()
	{
		// currentRongYuDianShu is a running total that starts at 1.0. Labels show it minus 1.0, so
		// with nothing earned they read 0x.
		currentRongYuDianShu = 1.0f;
		//查找是否有jiangbeiyes 也就是获得成就的状态
		int i;
		// For each unearned achievement, whichChengJiuItem is set to its index before its callback
		// is started by name. Callbacks such as Fun1 read that field, so the constant list and
		// chengJiuStatusList must share one order.
		for(i = 0; i < ConstantData.achieveNameAndCallbackFuncList.Count; i++)
		{
			if(!Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[i])
			{
				whichChengJiuItem = i;
				StartCoroutine(ConstantData.achieveNameAndCallbackFuncList[i].callBackFuncName);
			}
		}
		
		//重新计算当前荣誉点数
		currentRongYuDianShu = 1.0f;
		// Points are summed afresh from the status list, including any flags the callbacks above
		// have set.
		for(int j = 0; j < ConstantData.achieveNameAndCallbackFuncList.Count; j++)
		{
			// Items are fetched by index, so the list must already have been filled by
			// InitialGameChengJiuPage in the same order.
			UIListItemContainer item = gameChengJiuPage.GetItem(j) as UIListItemContainer;
			UIButton background = (UIButton)item.transform.FindChild("Icon").GetComponent("UIButton");
			// The UVs are reset to the full texture because the icon's texture is swapped below.
			background.SetUVs(new Rect(0.0f,0.0f,1.0f,1.0f));
			
			Texture2D backgroundTex;
			if(!Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[j])
			{
				backgroundTex = Resources.Load("GUITextures/jiangbeino") as Texture2D;
			}
			else
			{
				backgroundTex = Resources.Load("GUITextures/jiangbeiyes") as Texture2D;
				// Example: earned achievements worth 2 and 3 points give 1.0 + 2 + 3 = 6.0, and
				// the label below shows 5x.
				currentRongYuDianShu += ConstantData.achieveNameAndCallbackFuncList[j].point;
			}
			
			background.gameObject.renderer.material.mainTexture = backgroundTex;
			if(!Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[j])
			{
				SpriteText iconName = (SpriteText)item.transform.FindChild("Name").GetComponent("SpriteText");
				// Unearned names get the grey colour tag as a prefix; earned names are shown
				// plain.
				iconName.Text = "[#a0a0a0ff]"+ConstantData.achieveNameAndCallbackFuncList[j].achieveName[(int)Game.systemLanguage];
			}
			else
			{
				SpriteText iconName = (SpriteText)item.transform.FindChild("Name").GetComponent("SpriteText");
				iconName.Text = ConstantData.achieveNameAndCallbackFuncList[j].achieveName[(int)Game.systemLanguage];
			}
		}
		
		// The total label is found under the list's parent, next to the list itself.
		SpriteText chengJiuJiaChengRightText = (SpriteText)gameChengJiuPage.transform.parent.FindChild("ChengJiuJiaChengRight").GetComponent("SpriteText");
		chengJiuJiaChengRightText.Text = (currentRongYuDianShu-1.0f).ToString()+"x";
		
		// Save writes out any earned flags the callbacks set in chengJiuStatusList.
		Game.gameDataManager.Save();
	}

	//初始化所有的成就界面
	public void InitialGameChengJiuPage()
	{
        // Builds one item per achievement from chengJiuItemPrefab, in list order. Item i here is
        // the one UpdateAchieveView later fetches with GetItem(i).
        currentRongYuDianShu = 1.0f;
		
		for(int i = 0; i < ConstantData.achieveNameAndCallbackFuncList.Count; i++)
		{
			UIListItemContainer item = gameChengJiuPage.CreateItem(chengJiuItemPrefab.gameObject) as UIListItemContainer;
			UIButton background = (UIButton)item.transform.FindChild("Icon").GetComponent("UIButton");
			background.SetUVs(new Rect(0.0f,0.0f,1.0f,1.0f));
			
			Texture2D backgroundTex;
			if(!Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[i])
			{
				backgroundTex = Resources.Load("GUITextures/jiangbeino") as Texture2D;
			}
			else
			{
				backgroundTex = Resources.Load("GUITextures/jiangbeiyes") as Texture2D;
				currentRongYuDianShu += ConstantData.achieveNameAndCallbackFuncList[i].point;
			}
			
			background.gameObject.renderer.material.mainTexture = backgroundTex;
			// The icon is display only; its button control is disabled.
			background.controlIsEnabled = false;
			
			// The item object is named after the achievement in the system language.
			item.gameObject.name = ConstantData.achieveNameAndCallbackFuncList[i].achieveName[(int)Game.systemLanguage];
			
			//将语言应用
			lang_setter.SetFont((SpriteText)item.transform.FindChild("Name").GetComponent("SpriteText"));
			lang_setter.SetFont((SpriteText)item.transform.FindChild("Text").GetComponent("SpriteText"));
			lang_setter.SetFont((SpriteText)item.transform.FindChild("DianShu").GetComponent("SpriteText"));
			lang_setter.SetFontSize((SpriteText)item.transform.FindChild("Name").GetComponent("SpriteText"));
			lang_setter.SetFontSize((SpriteText)item.transform.FindChild("Text").GetComponent("SpriteText"));
			lang_setter.SetFontSize((SpriteText)item.transform.FindChild("DianShu").GetComponent("SpriteText"));
			if(!Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[i])
			{
				SpriteText iconName = (SpriteText)item.transform.FindChild("Name").GetComponent("SpriteText");
				iconName.Text = "[#a0a0a0ff]"+ConstantData.achieveNameAndCallbackFuncList[i].achieveName[(int)Game.systemLanguage];
			}
			else
			{
				SpriteText iconName = (SpriteText)item.transform.FindChild("Name").GetComponent("SpriteText");
				iconName.Text = ConstantData.achieveNameAndCallbackFuncList[i].achieveName[(int)Game.systemLanguage];
			}
			SpriteText text = (SpriteText)item.transform.FindChild("Text").GetComponent("SpriteText");
			text.Text = ConstantData.achieveNameAndCallbackFuncList[i].achieveText[(int)Game.systemLanguage];
			
			SpriteText dianShu = (SpriteText)item.transform.FindChild("DianShu").GetComponent("SpriteText");
			// The points label is the point value followed by the localised DIAN_ENGLISH word.
			dianShu.Text = ConstantData.achieveNameAndCallbackFuncList[i].point.ToString()+ConstantData.languageList[(int)eLanguage.DIAN_ENGLISH].text[(int)Game.systemLanguage];	
		
			SpriteText spriteText = (SpriteText)gameChengJiuPage.transform.parent.FindChild("ChengJiuJiaChengRight").GetComponent("SpriteText");
			// The total label is rewritten on every pass, so after the last item it shows the full
			// sum minus 1.0.
			spriteText.Text = (currentRongYuDianShu-1.0f).ToString()+"x";
		}
	}
	
	public void OnPressedChengJiuBtn()
	{
        Game.audioManager.PlayButtonPressedMusic();
        // Mirrors OnPressedChengJiBtn and acts only while the other tab is showing.
        if(Game.gameState == eGameState.GameState_ShowAchievementsPage)
		{
			Game.gameState = eGameState.GameState_ShowChengJiuPage;

			Transform gameChengJiuPageTransform = gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiuPage");
			
			UIButton coinNumButton = (UIButton)gameChengJiuPageTransform.FindChild("CoinNum").GetComponent("UIButton");
			// The coin label is refreshed from the stored total each time this tab opens.
			coinNumButton.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
			
			posX = 215*screen_X_Ratio_Pos;
			posY = -357*screen_Y_Ratio_Pos*ScaleRate;
            iTween.MoveTo(gameChengJiuAndChengJiPage.transform.FindChild("JianTou").gameObject,iTween.Hash("position",new Vector3(posX,posY,-9020),"easeType",iTween.EaseType.easeOutExpo,"time",0.2f));
			
			gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiPage").gameObject.SetActiveRecursively(false);
			gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiuPage").gameObject.SetActiveRecursively(true);
		}
	}
	//*************************
	public void UpdateRulerJianTou()
	{
		// Nothing moves while falling or when no task is active. hasTask is cleared once the
		// target is reached, so later calls return here and the reward is given only once.
		if(Game.playerController.IsFalling || !taskData.hasTask)  return;
		
		// Progress through the current segment: with y = 53.9, lastTargetHeight 0 and segmentDis
		// 100, (53.9 - 3.9 - 0) / 100 = 0.5.
		float currentPercentage = (Game.player.transform.position.y - 3.9f - taskData.famousBuildingData.lastTargetHeight)/taskData.famousBuildingData.segmentDis;

		posX = 27*screen_X_Ratio_Pos;
		posY = -161*screen_Y_Ratio_Pos;
		// The arrow's base is y = -161 and it travels 322 scaled units. So 0.5 puts it at 0 and
		// 1.0 at +161, and values outside 0 to 1 carry it past those ends.
		tiShiRulerAndJianTou.transform.FindChild("JianTou").transform.localPosition = new Vector3(posX,posY,0) 
																						+ new Vector3(0,322*screen_Y_Ratio_Pos*currentPercentage,0);

		// The reward fires only when lastPlayFloorsNum equals currentTarget exactly.
		if(Game.gameDataManager.lastPlayFloorsNum == taskData.famousBuildingData.currentTarget)
		{
			posX = 294*screen_X_Ratio_Pos;
			// The task panel slides right by 294 scaled units to show the reward.
			iTween.MoveBy(taskPage.gameObject,iTween.Hash("amount",new Vector3(posX,0,0),"time",0.3f,"easetype",iTween.EaseType.easeInOutExpo));
			
			// The reward comes from the task list at currentTaskIndex for the system language.
			// Coin tasks show coins and add them to the stored total and lastPlayCoinsNum; score
			// tasks add fenShu to taskScoreAward.
			if(taskData.taskIsCoinType)
			{
				taskPage.transform.FindChild("FenShuText").gameObject.active = false;
				GameObject jinBiShu = taskPage.transform.FindChild("JinBiShu").gameObject;
				jinBiShu.SetActiveRecursively(true);
				
				UIButton jinBiBtn = (UIButton)jinBiShu.GetComponent("UIButton");
				jinBiBtn.Text = ConstantData.taskData[(int)Game.systemLanguage].taskList[taskData.currentTaskIndex].jinBiShu.ToString();
				
				// Only the in-memory total changes here; this method does not call Save.
				Game.gameDataManager.gameData.scatteredData.currentTotalCoins += ConstantData.taskData[(int)Game.systemLanguage].taskList[taskData.currentTaskIndex].jinBiShu;
				//任务得到的金币计入最近的游戏记录中
				Game.gameDataManager.lastPlayCoinsNum += ConstantData.taskData[(int)Game.systemLanguage].taskList[taskData.currentTaskIndex].jinBiShu;
			}
			else
			{
				taskPage.transform.FindChild("JinBiShu").gameObject.SetActiveRecursively(false);
				SpriteText fenShuText = (SpriteText)taskPage.transform.FindChild("FenShuText").GetComponent("SpriteText");
				fenShuText.gameObject.active = true;
				fenShuText.Text = "+ "+ConstantData.taskData[(int)Game.systemLanguage].taskList[taskData.currentTaskIndex].fenShu+ConstantData.languageList[(int)eLanguage.FEN].text[(int)Game.systemLanguage];

				taskScoreAward += ConstantData.taskData[(int)Game.systemLanguage].taskList[taskData.currentTaskIndex].fenShu;
			}
			
			UIButton taskTitle = (UIButton)taskPage.transform.FindChild("Title").GetComponent("UIButton");
			// The title switches to the DASHEN_ZHIXISUOZAI text for the reward view.
			taskTitle.Text = ConstantData.languageList[(int)eLanguage.DASHEN_ZHIXISUOZAI].text[(int)Game.systemLanguage];
			
			// The banner grows, then its texts slide in and out (ScaleTishiBackgroundComplete).
			iTween.ScaleTo(tiShiRulerAndJianTou.transform.FindChild("BackGround").gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.2f,"easetype",iTween.EaseType.easeInOutExpo,
			                                                                                          "onComplete","ScaleTishiBackgroundComplete","onCompleteTarget",gameObject));
			//防止重复增加，将本次的任务设为没有
			isTaskPageShowing = true;
			taskData.hasTask = false;
		}
	}
	
	/// <summary>
	/// ChaoYue and Building slide in over 0.5 s. Only the Building tween carries an onComplete, so
	/// MoveChaoYueComplete follows it.
	/// </summary>
	void ScaleTishiBackgroundComplete()
	{
		posX = -229.8f*screen_X_Ratio_Pos;
		posY = 443.7f*screen_Y_Ratio_Pos;
        iTween.MoveTo(tiShiRulerAndJianTou.transform.FindChild("ChaoYue").gameObject,iTween.Hash("position",new Vector3(posX,posY,-9003),"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
		
		posX = -13.4f*screen_X_Ratio_Pos;
		posY = 415.6f*screen_Y_Ratio_Pos;
        iTween.MoveTo(tiShiRulerAndJianTou.transform.FindChild("Building").gameObject,iTween.Hash("position",new Vector3(posX,posY,-9003),"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo,
		                                                                                          "onComplete","MoveChaoYueComplete","onCompleteTarget",gameObject));
	}
	
	/// <summary>
	/// Waits 1.5 s, then slides both texts on to new positions. ResetFamousBuildingText follows the
	/// Building tween.
	/// </summary>
	IEnumerator MoveChaoYueComplete()
	{
		//暂停一下
		yield return new WaitForSeconds(1.5f);
		
		posX = 349.1f*screen_X_Ratio_Pos;
		posY = 443.7f*screen_Y_Ratio_Pos;
        iTween.MoveTo(tiShiRulerAndJianTou.transform.FindChild("ChaoYue").gameObject,iTween.Hash("position",new Vector3(posX,posY,-9003),"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
		
		posX = -546.9f*screen_X_Ratio_Pos;
		posY = 415.6f*screen_Y_Ratio_Pos;
        iTween.MoveTo(tiShiRulerAndJianTou.transform.FindChild("Building").gameObject,iTween.Hash("position",new Vector3(posX,posY,-9003),"time",0.5f,"easetype",iTween.EaseType.easeInOutExpo,
		                                                                                          "onComplete","ResetFamousBuildingText","onCompleteTarget",gameObject));
	}
	
	/// <summary>
	/// Snaps ChaoYue to x = -463 and Building to x = 336 (scaled), so the next banner slides in
	/// from the same start, then collapses the background.
	/// </summary>
	void ResetFamousBuildingText()
	{
		posX = -463.0f*screen_X_Ratio_Pos;
		posY = 443.7f*screen_Y_Ratio_Pos;
		// These are direct world-position sets, not tweens, so the jump is instant.
		tiShiRulerAndJianTou.transform.FindChild("ChaoYue").transform.position = new Vector3(posX,posY,-9003);
		
		posX = 336*screen_X_Ratio_Pos;
		posY = 415.6f*screen_Y_Ratio_Pos;
		
		tiShiRulerAndJianTou.transform.FindChild("Building").transform.position = new Vector3(posX,posY,-9003);
		
        // Scaling y to 0 collapses the background; UpdateRulerJianTou scales it back to 1 for the
        // next reward.
        iTween.ScaleTo(tiShiRulerAndJianTou.transform.FindChild("BackGround").gameObject,iTween.Hash("scale",new Vector3(1,0,1),"time",0.2f,"easetype",iTween.EaseType.easeInOutExpo));
	}
	
	
	//创建成就回调函数
	public void Fun1()
	{
		// Marks the item at whichChengJiuItem as earned once at least one game has been played. A
		// value of -1 in whichChengJiuItem is skipped.
		if(Game.gameDataManager.gameData.lifeTimeData.totalGameCounts >= 1 && whichChengJiuItem != -1)
		{
			Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}
	
	public void Fun2()
	{
		// Same as Fun1, with a threshold of two games.
		if(Game.gameDataManager.gameData.lifeTimeData.totalGameCounts >= 2 && whichChengJiuItem != -1)
		{
			Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList[whichChengJiuItem] = true;
		}
	}
}
