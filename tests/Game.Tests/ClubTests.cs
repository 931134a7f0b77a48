/*
 * Drives the club page through UIControler button handlers and checks the live GameData after each
 * press: coins, item levels, boost counts, character and helmet states. Each test starts with
 * OpenClub, which loads the scene, waits out startup, sets the coin total and opens the page.
 * OpenClub also stores the UIControler that ItemLabel reads. Saving is checked by building a fresh
 * GameDataManager and reading the same value back from it. Expected coin totals are traced as
 * running subtractions from the starting amount.
 */
using UnityEngine;
using Xunit;

public class ClubTests : TestHost
{
	/// <summary>
	/// Static and set only by OpenClub, so ItemLabel and every test need OpenClub to have run
	/// first.
	/// </summary>
	private static UIControler ui;
	private static GameData data { get { return Game.gameDataManager.gameData; } }

	private static void OpenClub(int coins)
	{
		Scene.Load();
		// The coins are set only after the 3.5 s startup run, and the club is opened after that.
		Run(3.5f);
		ui = Game.uiController;
		data.scatteredData.currentTotalCoins = coins;
		ui.OnPressedClub();
		Run(0.5f);
	}

	private static string ItemLabel(string item, string path)
	{
		// Finds the SpriteText by item name and child path under the scroll list's Mover. A wrong
		// path makes Transform.Find return null, so the test fails with an exception rather than
		// an assertion.
		return ui.gameClubPage.transform.Find("GameClubScrollList/Mover/" + item + "/" + path).GetComponent<SpriteText>().Text;
	}

	[Fact]
	public void AnUpgradeCostsItsLevelsPriceUpToLevelFive()
	{
		OpenClub(10000);
		// prices[n] is the cost of going from level n to n+1. Going from level 0 to 1 leaves 10000
		// - 200 = 9800, and all five upgrades take 9200, leaving 800.
		int[] prices = { 200, 500, 1000, 2500, 5000 };
		int coins = 10000;
		for (int level = 1; level <= 5; level++)
		{
			ui.OnPressedDaJinBiUpgradeBtn();
			coins -= prices[level - 1];
			Assert.Equal(level, data.daoJuItemLevel.daJinBiLevel);
			Assert.Equal(coins, data.scatteredData.currentTotalCoins);
			// After level 5 there is no next price label to compare.
			if (level < 5)
				Assert.Equal(prices[level].ToString(), ItemLabel("DaJinBiItem", "CoinsNum/control_text"));
		}
		// A press at level 5 leaves both the level and the coins unchanged.
		ui.OnPressedDaJinBiUpgradeBtn();
		Assert.Equal(5, data.daoJuItemLevel.daJinBiLevel);
		Assert.Equal(coins, data.scatteredData.currentTotalCoins);
		// A fresh GameDataManager must report level 5, so the upgrade was stored and not only
		// changed in memory.
		Assert.Equal(5, new GameDataManager().gameData.daoJuItemLevel.daJinBiLevel);
	}

	[Fact]
	public void TooFewCoinsOpenThePurchasePageAndSpendNothing()
	{
		// 100 coins is less than the first upgrade price of 200, so the press opens purchase page
		// 1 and changes nothing.
		OpenClub(100);
		ui.OnPressedHuoJianBeiBaoUpgradeBtn();
		Assert.Equal(eGameState.GameState_ShowIAPPage, Game.gameState);
		Assert.Equal(1, ui.IAPPage_ID);
		Assert.Equal(0, data.daoJuItemLevel.huoJianBeiBaoLevel);
		Assert.Equal(100, data.scatteredData.currentTotalCoins);
	}

	[Fact]
	public void ABoostIsBoughtAndCounted()
	{
		// 7000 coins cover exactly the two boosts together, since the total ends at 0.
		OpenClub(7000);
		ui.OnPressedJieZuXianDengBuyBtn();
		ui.OnPressedPingBuQingYunBuyBtn();
		Assert.Equal(1, data.zhuangBeiCount.jieZuXianDeng);
		Assert.Equal(1, data.zhuangBeiCount.pingBuQingYun);
		Assert.Equal(0, data.scatteredData.currentTotalCoins);
		Assert.Equal("x1", ItemLabel("JieZuXianDengItem", "NumBtn/control_text"));
		Assert.Equal(1, new GameDataManager().gameData.zhuangBeiCount.pingBuQingYun);
	}

	[Fact]
	public void ACharacterIsBoughtAndOnlyOneIsInUse()
	{
		// The unlock leaves 5000 of the 40000, so YiZu costs 35000.
		OpenClub(40000);
		ui.OnPressedYiZuUnlockBtn();
		Run(0.1f);

		CharacterNameAndState[] characters = data.characterData.nameAndStateArray;
		Assert.Equal(new[] { "FangNu", "YiZu", "NinJa", "XingXing" }, System.Array.ConvertAll(characters, c => c.name));
		// usingState 2 marks the character in use, 1 one that is owned, and 0 one not owned. After
		// the buy, FangNu stays owned and YiZu is in use.
		Assert.Equal(new[] { 1, 2, 0, 0 }, System.Array.ConvertAll(characters, c => c.usingState));
		Assert.Equal(5000, data.scatteredData.currentTotalCoins);
		Assert.Equal("YiZu", Game.player.name);
		Assert.Equal(ConstantData.languageList[LanguageIndex.ZhengZaiShiYong].text[0], ItemLabel("JueSeYiZuItem", "UpgradeText"));

		// Taking the first one back costs nothing.
		ui.OnPressedFangNuUnlockBtn();
		// characters is the live array, so it shows the swap without being read again.
		Assert.Equal(new[] { 2, 1, 0, 0 }, System.Array.ConvertAll(characters, c => c.usingState));
		Assert.Equal(5000, data.scatteredData.currentTotalCoins);
		Assert.Equal("FangNu", new GameDataManager().currentCharacter.name);
	}

	[Fact]
	public void TheHelmetPageOpensOnceTheHelmetIsUpgradedAndOneHelmetIsWorn()
	{
		// Coins trace: 30000 - 200 for the first MaoZi upgrade - 15000 for hat 2 leaves 14800.
		// That is too few for hat 5, which opens purchase page 2.
		OpenClub(30000);
		// While the MaoZi level is 0, pressing the hat page leaves the state on the club page.
		ui.OnPressedHatPage();
		Assert.Equal(eGameState.GameState_ShowClubPage, Game.gameState);

		ui.OnPressedMaoZiUpgradeBtn();
		ui.OnPressedHatPage();
		Assert.Equal(eGameState.GameState_ShowHatPage, Game.gameState);

		ui.Press_hat_2();
		// Slot 2 becomes 2, the worn hat, and slot 0 stays at 1.
		Assert.Equal(new[] { 1, 0, 2, 0, 0, 0 }, data.touKuiStatus.hatStatus);
		Assert.Equal(30000 - 200 - 15000, data.scatteredData.currentTotalCoins);
		Assert.Equal(2, new GameDataManager().gameData.touKuiStatus.Get_HatEquipedID());

		ui.Press_hat_5();
		Assert.Equal(eGameState.GameState_ShowIAPPage, Game.gameState);
		Assert.Equal(2, ui.IAPPage_ID);
		Assert.Equal(0, data.touKuiStatus.hatStatus[5]);
	}

	[Fact]
	public void TheMainPageCountsTheItemsTheCoinsCanBuy()
	{
		OpenClub(600);
		ui.OnPressedGameClubBackBtn();
		// Four items cost 600 or less: the big coin, helmet and magnet (200) and the rocket (500).
		Assert.Equal("4", ui.storeNumText[0].Text);
		// With affordable items the badge is on layer 8. At 100 coins, below every 200 price, it
		// moves to layer 10.
		Assert.Equal(8, ui.storeNumText[0].gameObject.layer);

		data.scatteredData.currentTotalCoins = 100;
		// The coin change is followed by an explicit CalculateStoreNum call before the layer is
		// read.
		ui.CalculateStoreNum();
		Assert.Equal(10, ui.storeNumText[0].gameObject.layer);
	}
}
