/*
 * Checks what follows a fall: the reborn offer and its coin cost, the purchase page when coins run
 * short, and the timer running into game over. It also covers the records saved at game over,
 * pause and resume, the warning window, the reborn cost table and the review prompt. Most tests
 * start a climb, run simulated seconds and read Game.gameState, the player controller and
 * GameDataManager. Saved values are checked through a freshly built GameDataManager. Label reads a
 * SpriteText under a page by child path.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class FallTests : TestHost
{
	private static string Label(GameObject page, string path)
	{
		return page.transform.Find(path).GetComponent<SpriteText>().Text;
	}

	[Fact]
	public void AFallOffersARebornThatCoinsPayFor()
	{
		StartClimb();
		Run(2f);
		Fall();
		// Coins are set after the fall and before Reborn, so the cost is taken from exactly 100.
		Game.gameDataManager.gameData.scatteredData.currentTotalCoins = 100;

		UIControler ui = Game.uiController;
		Assert.Equal(eGameState.GameState_ShowRebornOrNotPage, Game.gameState);
		Assert.Equal(Game.gameDataManager.Get_RebornCost().ToString(), Label(ui.rebornPage, "TotalCoins_Reborn/control_text"));
		// The reborn countdown shows a whole number from 1 to 9.
		Assert.InRange(int.Parse(ui.txt_rebornTime.Text), 1, 9);

		int cost = Game.gameDataManager.Get_RebornCost();
		ui.Reborn();
		Assert.Equal(100 - cost, Game.gameDataManager.gameData.scatteredData.currentTotalCoins);
		Assert.Equal(eGameState.GameState_Invincible, Game.gameState);
		Assert.Equal(ePlayerState.PlayerState_RopeReborn, Game.playerController.currentPlayerState);
		Assert.False(Game.playerController.IsFalling);

		// A second of rope, three of blinking, then the climb goes on.
		Run(4.5f);
		Assert.Equal(eGameState.GameState_Gaming, Game.gameState);
		// rebornTimesInLastGame has counted this single reborn.
		Assert.Equal(1, Game.gameDataManager.rebornTimesInLastGame);
	}

	[Fact]
	public void ARebornShortOfCoinsOpensThePurchasePageAndTheTimerEndsInGameOver()
	{
		StartClimb();
		Run(2f);
		Fall();
		Game.gameDataManager.gameData.scatteredData.currentTotalCoins = 0;
		Game.uiController.Reborn();
		Assert.Equal(eGameState.GameState_ShowIAPPage, Game.gameState);
		// rebornFlag stays set while the purchase page is open for the reborn.
		Assert.True(Game.uiController.rebornFlag);

		// Back on the page, nine seconds pass without a choice.
		Game.uiController.rebornFlag = false;
		// Clearing the flag and setting the state back to the reborn page stands for returning
		// from the purchase page. Then 9.5 s passes the nine-second timer.
		Game.gameState = eGameState.GameState_ShowRebornOrNotPage;
		Run(9.5f);
		Assert.Equal(eGameState.GameState_ShowGameOverPage, Game.gameState);
	}

	[Fact]
	public void GameOverKeepsTheRecordsAndSavesThem()
	{
		StartClimb();
		Run(5f);
		Fall();
		// Floors are read at the fall, before the offer is closed, and must then appear both on
		// the game over page and in the save.
		int floors = Game.gameDataManager.lastPlayFloorsNum;
		Game.uiController.Reborn_Close();
		Run(1f);

		UIControler ui = Game.uiController;
		Assert.Equal(eGameState.GameState_ShowGameOverPage, Game.gameState);
		Assert.Equal(floors.ToString(), Label(ui.gameOverPage, "Floors2"));
		Assert.EndsWith("%", Label(ui.gameOverPage, "YouBeat1"));
		GameData saved = new GameDataManager().gameData;
		Assert.Equal(floors, saved.singleClimbData.highestFloor);
		Assert.Equal(1, saved.lifeTimeData.totalGameCounts);
		Assert.Equal(floors, saved.lifeTimeData.totalFloorCounts);
		// The first game earns the first achievement.
		Assert.True(saved.chengJiuStatusData.chengJiuStatusList[0]);

		ui.OnPressedGameOverPageRestartGameBtn();
		Assert.Equal(eGameState.GameState_CountDownTimer, Game.gameState);
		// Restarting zeroes lastPlayFloorsNum and goes to the countdown.
		Assert.Equal(0, Game.gameDataManager.lastPlayFloorsNum);
	}

	[Fact]
	public void PauseSavesAndResumeCountsDownThenProtectsForASecond()
	{
		StartClimb();
		Game.gameDataManager.gameData.scatteredData.currentTotalCoins = 42;

		// The application going to the background pauses the climb too.
		GameObject.Find("Game").SendMessage("OnApplicationPause", true);
		Assert.Equal(eGameState.GameState_ShowPausePage, Game.gameState);
		// The paused time scale is near zero, not exactly zero; the warning test expects 0.000001.
		Assert.True(Time.timeScale < 0.001f);
		Assert.Equal(42, new GameDataManager().gameData.scatteredData.currentTotalCoins);

		Run(0.5f);
		Game.uiController.OnPressedResume();
		Assert.Equal(eGameState.GameState_CountDownTimer, Game.gameState);
		// 3.2 s covers the countdown. Pause protection then holds for about a second, so it is on
		// just after and off 1.2 s later.
		Run(3.2f);
		Assert.Equal(eGameState.GameState_Gaming, Game.gameState);
		Assert.True(Game.playerController.isPausePretecting);
		Run(1.2f);
		Assert.False(Game.playerController.isPausePretecting);
	}

	[Theory]
	[InlineData(true, true, eGameState.GameState_CountDownTimer)]
	[InlineData(false, true, eGameState.GameState_ShowMainPage)]
	[InlineData(true, false, eGameState.GameState_ShowPausePage)]
	public void TheWarningWindowRestartsOrLeavesOnlyOnYes(bool restart, bool yes, eGameState after)
	{
		StartClimb();
		Run(1f);
		UIControler ui = Game.uiController;
		ui.OnPressedPause();
		Run(0.5f);
		if (restart)
			ui.OnPressedGamePausePageRestartBtn();
		else
			ui.OnPressedGamePausePageMainPageBtn();
		Run(0.5f);
		if (yes)
			ui.OnPressedWarningWindowYes();
		else
			ui.OnPressedWarningWindowNo();
		Run(0.2f);

		Assert.Equal(after, Game.gameState);
		// Yes restores a time scale of 1, and No keeps the paused 0.000001.
		Assert.Equal(yes ? 1f : 0.000001f, Time.timeScale);
	}

	[Fact]
	public void TheRebornCostFollowsTheFloorsClimbed()
	{
		// Fills the floor and factor tables that Get_RebornCost uses, so it must run before any
		// cost is asked for.
		ConstantData.ReadRebornData();
		GameDataManager data = new GameDataManager();
		int[] floors = { 19, 20, 45, 150, 2000 };
		// Trace from the pairs: under 20 floors the cost is 1, and 20 and 45 floors cost their own
		// count. 150 floors gives 225, which is 1.5 per floor, and 2000 gives 6000, which is 3 per
		// floor.
		int[] costs = { 1, 20, 45, 225, 6000 };
		for (int i = 0; i < floors.Length; i++)
		{
			data.lastPlayFloorsNum = floors[i];
			Assert.Equal(costs[i], data.Get_RebornCost());
		}
	}

	[Fact]
	public void RecordsOnlyRiseAndTotalsAddEachRun()
	{
		GameDataManager data = new GameDataManager();
		data.lastPlayFloorsNum = 50;
		data.lastPlayCoinsNum = 7;
		data.lastPlayScore = 300;
		// The highs keep the larger value of each run (50, 9, 300), while the totals add both runs
		// (60 floors, 16 coins, 2 games). The second BreakRecord is false even though its 9 coins
		// beat 7.
		Assert.True(data.BreakRecord());
		data.UpdateLifeTimeData();
		data.lastPlayFloorsNum = 10;
		data.lastPlayCoinsNum = 9;
		data.lastPlayScore = 100;
		Assert.False(data.BreakRecord());
		data.UpdateLifeTimeData();

		Assert.Equal(50, data.gameData.singleClimbData.highestFloor);
		Assert.Equal(9, data.gameData.singleClimbData.mostCoins);
		Assert.Equal(300, data.gameData.singleClimbData.highestScore);
		Assert.Equal(2, data.gameData.lifeTimeData.totalGameCounts);
		Assert.Equal(60, data.gameData.lifeTimeData.totalFloorCounts);
		Assert.Equal(16, data.gameData.lifeTimeData.totalCoinCounts);
	}

	[Fact]
	public void EveryThirdRunOverAHundredFloorsAsksForAReview()
	{
		StartClimb();
		UIControler ui = Game.uiController;
		WWWDATA www = Game.gameDataManager.gameData.wwwData;
		Game.gameDataManager.lastPlayFloorsNum = 100;
		// Exactly 100 floors does not count and leaves the counter at 0. Each run over 100 adds
		// one, and the third returns true and resets the counter to 0.
		Assert.False(ui.GameOver_ReviewLogic());
		Assert.Equal(0, www.playTimesForReview);

		Game.gameDataManager.lastPlayFloorsNum = 101;
		Assert.False(ui.GameOver_ReviewLogic());
		Assert.False(ui.GameOver_ReviewLogic());
		Assert.True(ui.GameOver_ReviewLogic());
		Assert.Equal(0, www.playTimesForReview);

		// With hasReviewAlready set, a run over 100 floors returns false and the counter stays at
		// 0.
		www.hasReviewAlready = true;
		Assert.False(ui.GameOver_ReviewLogic());
		Assert.Equal(0, www.playTimesForReview);
	}
}
