/*
 * Drives the game through TestHost and checks chengJiuStatusList. The first game earns achievement
 * 1, and its 0.1 bonus then lifts later scores. Each family of conditions earns exactly its own
 * achievements. A task started from a WenHao marker pays 100 coins once, at its target floor.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTests : TestHost
{
	/// <summary>
	/// Turns the status flags into the 1-based numbers of the earned achievements; flags true,
	/// false, true give 1 and 3.
	/// </summary>
	private static List<int> Earned()
	{
		List<bool> status = Game.gameDataManager.gameData.chengJiuStatusData.chengJiuStatusList;
		return Enumerable.Range(0, status.Count).Where(i => status[i]).Select(i => i + 1).ToList();
	}

	[Fact]
	public void TheFirstGameEarnsItsAchievementWhosePointsRaiseTheScore()
	{
		StartClimb();
		Run(2f);
		Fall();
		Game.uiController.Reborn_Close();
		Run(1f);

		Assert.Equal(new[] { 1 }, Earned());
		// A new GameDataManager sees the achievement too, not only the running one.
		Assert.True(new GameDataManager().gameData.chengJiuStatusData.chengJiuStatusList[0]);
		Assert.StartsWith("0.1", Game.uiController.gameChengJiuPage.transform.parent.Find("ChengJiuJiaChengRight").GetComponent<SpriteText>().Text);

		// The achievements page lists it earned; the stats page shows the records.
		Game.uiController.OnPressedGameOverGameMainPageBtn();
		Run(1f);
		Game.uiController.OnPressedAchievements();
		Run(0.5f);
		Game.uiController.OnPressedChengJiuBtn();
		Transform first = ((UIListItemContainer)Game.uiController.gameChengJiuPage.GetItem(0)).transform;
		Assert.Equal("初次攀爬", first.Find("Name").GetComponent<SpriteText>().Text);
		Assert.Equal("0.1分", first.Find("DianShu").GetComponent<SpriteText>().Text);
		Game.uiController.OnPressedChengJiBtn();
		Transform stats = Game.uiController.gameChengJiuAndChengJiPage.transform.Find("GameChengJiPage");
		Assert.Equal(Game.gameDataManager.gameData.singleClimbData.highestFloor.ToString(), stats.Find("HighestFloor").GetComponent<SpriteText>().Text);
		Assert.Equal("1", stats.Find("TotalGames").GetComponent<SpriteText>().Text);

		// The next climb scores its floors times 1.1.
		Game.uiController.OnPressedChengJiBackBtn();
		Run(1f);
		Game.uiController.OnPressedStart();
		Run(9f);
		GameDataManager data = Game.gameDataManager;
		// Floors times 1.1, cut to an int: 20 floors give 22.
		Assert.Equal(((int)(data.lastPlayFloorsNum * 1.1f)).ToString(), Game.uiController.scoreText.Text);
	}

	[Theory]
	[InlineData("games", new[] { 1, 2 })]
	[InlineData("floors", new[] { 3, 4, 5, 6, 9 })]
	[InlineData("coins", new[] { 7, 10 })]
	[InlineData("score", new[] { 8, 11 })]
	[InlineData("levels", new[] { 12 })]
	[InlineData("power-ups", new[] { 13 })]
	[InlineData("boosts", new[] { 18 })]
	[InlineData("revives", new[] { 21 })]
	[InlineData("characters", new[] { 26 })]
	[InlineData("helmets", new[] { 29 })]
	public void EachFamilyOfConditionsEarnsItsAchievements(string family, int[] earned)
	{
		// Every case starts from a freshly loaded scene run for 3.5 seconds, sets one family's
		// condition, then asks the UI to recheck. Exact equality means no achievement outside the
		// family may be earned.
		Scene.Load();
		Run(3.5f);
		GameDataManager data = Game.gameDataManager;
		switch (family)
		{
		case "games": data.gameData.lifeTimeData.totalGameCounts = 2; break;
		case "floors": data.lastPlayFloorsNum = 200; break;
		case "coins": data.lastPlayCoinsNum = 300; break;
		case "score": data.lastPlayScore = 100000; break;
		case "levels":
			data.gameData.daoJuItemLevel.daJinBiLevel = data.gameData.daoJuItemLevel.ciTieLevel = 1;
			data.gameData.daoJuItemLevel.maoZiLevel = data.gameData.daoJuItemLevel.huoJianBeiBaoLevel = 1;
			break;
		case "power-ups": data.use4DaoJu = new[] { true, true, true, true }; break;
		case "boosts": data.gameData.scatteredData.useJieZuXianDeng = data.gameData.scatteredData.usePingBuQingYun = 1; break;
		case "revives": data.chongWanNum = 8; break;
		case "characters": data.gameData.characterData.nameAndStateArray[1].usingState = 1; break;
		case "helmets": data.dingZhiMaoZi = true; break;
		}

		Game.uiController.UpdateAchieveView();

		Assert.Equal(earned, Earned());
	}

	[Fact]
	public void ATaskIsPaidOnceAtItsFloor()
	{
		// Sections with no storeroom in the climber's column up to the target.
		StartClimb(1);
		Run(1f);
		GameObject marker = (GameObject)Object.Instantiate(Resources.Load("Prefabs/WenHao"));
		marker.GetComponent<WenHaoController>().taskType = 0;
		// Placing the marker just behind the climber lets the next frames pick it up. The
		// picked-up marker is then gone and a task is open.
		marker.transform.position = Game.player.transform.position + new Vector3(0, 0, -0.2f);
		Run(0.1f);
		TaskData task = Game.uiController.taskData;
		Assert.True(task.hasTask);
		Assert.Null(GameObject.Find("WenHao"));
		int target = task.famousBuildingData.currentTarget;
		Assert.Equal(Game.gameDataManager.lastPlayFloorsNum + 15, target);

		int coins = Game.gameDataManager.gameData.scatteredData.currentTotalCoins;
		int runCoins = Game.gameDataManager.lastPlayCoinsNum;
		Assert.True(RunUntil(() => Game.gameDataManager.lastPlayFloorsNum == target, 30f));
		Run(0.1f);
		Assert.False(task.hasTask);
		// Subtracts the coins picked up along the way and counts the 100 reward as part of the
		// run's coins as well. With 7 picked up, the total rises by 107 and the run count by 107,
		// so paid = 107 - (107 - 100) = 7 + 100 - 7 = 100.
		int paid = Game.gameDataManager.gameData.scatteredData.currentTotalCoins - coins - (Game.gameDataManager.lastPlayCoinsNum - runCoins - 100);
		Assert.Equal(100, paid);
		Assert.Equal("100", Game.uiController.taskPage.transform.Find("JinBiShu").GetComponent<UIButton>().Text);

		// Pickups raise the total and the run count alike, so this gap changes only if the task
		// pays a second time.
		int after = Game.gameDataManager.gameData.scatteredData.currentTotalCoins - Game.gameDataManager.lastPlayCoinsNum;
		Run(3f);
		Assert.Equal(after, Game.gameDataManager.gameData.scatteredData.currentTotalCoins - Game.gameDataManager.lastPlayCoinsNum);
	}
}
