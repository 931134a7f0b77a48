/*
 * Drives shop purchases through the UI controller and the store object, pays through the store
 * hooks, and checks coins, character states and windows in the live data and in a save read by a
 * fresh GameDataManager. OpenClub must run first in each club test because it fills the shared ui
 * and store fields. The reborn test sets ui itself after a climb.
 */
using UnityEngine;
using Xunit;

public class PurchaseTests : TestHost
{
	private static UIControler ui;
	private static useStoreKit store;
	/// <summary>
	/// Read anew on each access, so it always follows the manager's current data.
	/// </summary>
	private static GameData data { get { return Game.gameDataManager.gameData; } }

	private static void OpenClub(bool online)
	{
		Services.Start();
		Scene.Load();
		// 3.5 seconds takes the loading scene to the main page, as the start tests check.
		Run(3.5f);
		ui = Game.uiController;
		store = ui.storekit;
		// The connection probe's finding.
		Game.gameDataManager.hasInternetConnection = online;
		ui.OnPressedClub();
		Run(0.5f);
	}

	[Fact]
	public void APaidCoinPackAddsItsCoins()
	{
		OpenClub(true);
		ui.OnPressedIAPPage(1);
		Host.deviceType = DeviceType.Handheld;
		store.Buy_1();
		Run(1f);
		// Asking without paying adds nothing. The second Buy_1 is the one PayCoinPack pays for.
		Assert.Equal(0, data.scatteredData.currentTotalCoins);

		store.Buy_1();
		AndroidJavaObject.PayCoinPack();
		Assert.Equal(3500, data.scatteredData.currentTotalCoins);
		// A fresh manager reads the save, so the coins were written when the payment landed.
		Assert.Equal(3500, new GameDataManager().gameData.scatteredData.currentTotalCoins);
	}

	[Fact]
	public void APaidAndVerifiedNinJaPurchaseMakesNinJaUsable()
	{
		OpenClub(true);
		ui.OnPressedNinJaUnlockBtn();
		Assert.True(RunUntil(() => NativeStore.PendingProduct != null));
		Assert.Equal(ConstantData.AppString + ".iap.ninja.tier2", NativeStore.PendingProduct);

		// Marking the last auth number as paid is what lets the store's payment count, unlike the
		// storePays case of the next test.
		Services.purchaseCheck.MarkPaid(Services.purchaseCheck.LastAuthNumber);
		NativeStore.Pay();
		Assert.True(RunUntil(() => data.characterData.nameAndStateArray[2].usingState == 2));
		// Character 0 drops from state 2 to 1 as character 2 takes state 2.
		Assert.Equal(1, data.characterData.nameAndStateArray[0].usingState);
		Run(1.5f);
		Assert.True(ui.IAPConfirmWindow.active);
		Assert.Equal(2, new GameDataManager().gameData.characterData.nameAndStateArray[2].usingState);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AnUnpaidOrUnverifiedPurchaseChangesNothing(bool storePays)
	{
		OpenClub(true);
		ui.OnPressedNinJaUnlockBtn();
		Assert.True(RunUntil(() => NativeStore.PendingProduct != null));
		if (storePays)
		{
			// The store pays, but the purchase check does not know the auth number as paid.
			NativeStore.Pay();
			Assert.True(RunUntil(() => ui.IAPConfirmWindowFail.active));
		}
		else
		{
			Run(0.1f);
			// Left unpaid, the processing background sits on layer 10.
			Assert.Equal(10, ui.IAPProcessing_bg.layer);
		}
		Run(1f);
		Assert.Equal(0, data.characterData.nameAndStateArray[2].usingState);
		Assert.Equal(2, data.characterData.nameAndStateArray[0].usingState);
		Assert.False(ui.IAPConfirmWindow.active);
	}

	[Fact]
	public void WithoutAConnectionTheVerifiedPurchaseIsRefused()
	{
		OpenClub(false);
		ui.OnPressedXingXingUnlockBtn();
		Run(0.5f);
		Assert.True(ui.IAPConfirmWindowFail.active);
		// Without a connection the purchase is refused before the store is asked, so nothing is
		// pending.
		Assert.Null(NativeStore.PendingProduct);
		Assert.Equal(0, data.characterData.nameAndStateArray[3].usingState);
	}

	[Fact]
	public void ARebornShortOfCoinsCanBeToppedUp()
	{
		Services.Start();
		StartClimb();
		ui = Game.uiController;
		Run(2f);
		Fall();
		data.scatteredData.currentTotalCoins = 0;
		ui.Reborn();
		Assert.Equal("reborn", NativeStore.PendingProduct);
		Assert.True(ui.rebornFlag);

		// The top-up is paid: its coin pack is bought and paid, and the reborn can be paid.
		Host.deviceType = DeviceType.Handheld;
		NativeStore.Pay();
		AndroidJavaObject.PayCoinPack();
		Assert.Equal(3500, data.scatteredData.currentTotalCoins);
		ui.IAPWindow_Confirm();
		// After the top-up, confirming returns to the reborn choice, and Reborn, now with 3500
		// coins, reaches Invincible.
		Assert.Equal(eGameState.GameState_ShowRebornOrNotPage, Game.gameState);
		ui.Reborn();
		Assert.Equal(eGameState.GameState_Invincible, Game.gameState);
	}
}
