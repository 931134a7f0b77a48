/*
 * Handles the club page's free-coins and buy-coins buttons, and sets the label and hit state of
 * the free buttons on the club and purchase pages. SetFreeButtonState stores freeButtonState,
 * which later decides whether a press on the free button scrolls the club list to its coin entry.
 * With no internet connection, a press shows a purchase-failure window and a background that takes
 * touches instead.
 */
using UnityEngine;

public partial class UIControler : MonoBehaviour 
{
	//============================================================
	// Selectors
	//============================================================
	public void OnPressedFreeButton()
	{
		if(Game.gameDataManager.hasInternetConnection == true)
		{
			// Only state 0 acts while online; a press in any other state does nothing here.
			if(freeButtonState == 0)	// 2 iap
			{
				print("jdx free Button: 2 IAP");
				Game.uiController.gameClubPage.transform.FindChild("GameClubScrollList").GetComponent<UIScrollList>().ScrollListTo(1);
				internalAMW.sendFlurryLog("goto_coin");
			}
		}
		else
		{
			IAPConfirmWindowFail.SetActiveRecursively(true);
			// Layer 8 with the collider on matches how the enabled buttons below are set, so the
			// background now receives touches.
			IAPProcessing_bg.layer = 8;
			IAPProcessing_bg.collider.enabled = true;
		}
	}

	public void OnPressedBuyCoinsButton()
	{
		Game.uiController.gameClubPage.transform.FindChild("GameClubScrollList").GetComponent<UIScrollList>().ScrollListTo(1);
	}

	public void SetFreeButtonState(int state)
	{
		freeButtonState = state;
		// State 0 shows text entry 131 on the club button and takes the purchase page's button out
		// of use with layer 10 and no collider. Any other state enables both buttons on layer 8
		// with text entry 66.
		if(freeButtonState == 0)	// 2 iap
		{
			gameClubPage.transform.FindChild("FreeButton").collider.enabled = true;
			gameClubPage.transform.FindChild("FreeButton").gameObject.layer = 8;
			gameClubPage.transform.FindChild("FreeButton").GetChild(0).gameObject.layer = 8;
			// The label comes from the language table row, indexed by the current system language.
			gameClubPage.transform.FindChild("FreeButton").GetChild(0).GetComponent<SpriteText>().Text = ConstantData.languageList[131].text[(int) Game.systemLanguage];
			
			IAPPage.transform.FindChild("FreeButton").collider.enabled = false;
			IAPPage.transform.FindChild("FreeButton").gameObject.layer = 10;
			IAPPage.transform.FindChild("FreeButton").GetChild(0).gameObject.layer = 10;
		}
		else	// Review Free
		{
			gameClubPage.transform.FindChild("FreeButton").collider.enabled = true;
			gameClubPage.transform.FindChild("FreeButton").gameObject.layer = 8;
			gameClubPage.transform.FindChild("FreeButton").GetChild(0).gameObject.layer = 8;
			gameClubPage.transform.FindChild("FreeButton").GetChild(0).GetComponent<SpriteText>().Text = ConstantData.languageList[66].text[(int) Game.systemLanguage];
			
			IAPPage.transform.FindChild("FreeButton").collider.enabled = true;
			IAPPage.transform.FindChild("FreeButton").gameObject.layer = 8;
			IAPPage.transform.FindChild("FreeButton").GetChild(0).gameObject.layer = 8;
			IAPPage.transform.FindChild("FreeButton").GetChild(0).GetComponent<SpriteText>().Text = ConstantData.languageList[66].text[(int) Game.systemLanguage];
		}
	}
	
} // cs
