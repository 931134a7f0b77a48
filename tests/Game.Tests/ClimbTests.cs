using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ClimbTests : TestHost
{
	[Fact]
	public void AClimbCountsFloorsScoreAndCoins()
	{
		StartClimb();
		Assert.Equal(eGameState.GameState_Gaming, Game.gameState);

		Run(6f);
		GameDataManager data = Game.gameDataManager;
		Assert.True(data.lastPlayFloorsNum >= 4);
		Assert.Equal((int)((Game.player.transform.position.y - 3.9f) / 2f), data.lastPlayFloorsNum);
		int minuteFactor = (int)(data.lastPlayTime / 60f) + 1;
		Assert.Equal((data.lastPlayFloorsNum * minuteFactor * 1 * data.lastPlayFactor).ToString(), Game.uiController.scoreText.Text);

		// A coin from the pool, placed in the climber's way, is picked up.
		int coinsBefore = data.lastPlayCoinsNum;
		int totalBefore = data.gameData.scatteredData.currentTotalCoins;
		GameObject coin = Game.infiniteWallManager.coinsQueue.Dequeue();
		coin.active = true;
		coin.transform.position = Game.player.transform.position + new Vector3(0, 0, -0.5f);
		Run(0.1f);
		Assert.False(coin.active);
		Assert.Equal(coinsBefore + 1, data.lastPlayCoinsNum);
		Assert.Equal(totalBefore + 1, data.gameData.scatteredData.currentTotalCoins);
		Assert.Equal(data.lastPlayCoinsNum.ToString(), Game.uiController.coinNumBtn.transform.Find("Text").GetComponent<SpriteText>().Text);
		Assert.Equal(1, Game.infiniteWallManager.coinsQueue.Count(c => c == coin));
	}

	[Theory]
	[InlineData(eWallType.WallType_ZhuanLouZhuanQiang)]
	[InlineData(null)]
	public void ABrickWallOrAMissingWallStopsTheClimb(eWallType? type)
	{
		StartClimb();
		Run(0.3f);
		Wall ahead = WallAhead();
		if (type == null)
			ahead.gameObject.active = false;
		else
			ahead.wallType = type.Value;

		Run(1.5f);

		Assert.Equal(ePlayerState.PlayerState_Hitted, Game.playerController.currentPlayerState);
		Assert.True(Game.playerController.IsFalling);
	}

	// A storeroom stands two floors high and holds the climber on its upper floor only; a balcony
	// spans two columns and holds the climber on its right one only; a two-floor wall holds the
	// climber on its upper floor too.
	[Theory]
	[InlineData("ZhuanLouZaHuoJian", 0f, 0f, true)]
	[InlineData("ZhuanLouZaHuoJian", 0f, -2f, false)]
	[InlineData("ZhuanLouYangTai", 0f, 0f, true)]
	[InlineData("ZhuanLouYangTai", -3.2f, 0f, false)]
	[InlineData("MiGong2", 0f, -2f, false)]
	public void AStoreroomABalconyOrATallWallHoldsTheClimberOnlyOnItsSafePart(string prefab, float x, float y, bool falls)
	{
		StartClimb();
		Run(0.3f);
		Wall ahead = WallAhead();
		ahead.gameObject.active = false;
		GameObject wall = (GameObject)Object.Instantiate(Resources.Load("Prefabs/" + prefab));
		wall.transform.position = ahead.transform.position + new Vector3(x, y, 0);

		Run(1.5f);
		Assert.Equal(falls, Game.playerController.IsFalling);
	}

	[Fact]
	public void CommandsQueueOneAtATimeAndAnImmediateOneCutsIn()
	{
		StartClimb();
		PlayerController player = Game.playerController;

		player.PushCommand(ePlayerCommand.PlayerCommand_JumpUp);
		player.PushCommand(ePlayerCommand.PlayerCommand_ClimbRight);
		Assert.Equal(new[] { ePlayerCommand.PlayerCommand_ClimbRight }, player.commandQueue.ToArray());
		player.commandQueue.Clear();

		// An immediate command starts on the next frame, cutting the running step short.
		Run(0.2f);
		Assert.Equal(ePlayerState.PlayerState_ClimbUp, player.currentPlayerState);
		player.PushImmediateCommand(ePlayerCommand.PlayerCommand_ClimbLeft);
		Host.Step();
		Assert.Equal(ePlayerState.PlayerState_ClimbLeft, player.currentPlayerState);

		// A key held down gives one command, not one a frame.
		Run(1.5f);
		float x = Game.player.transform.position.x;
		for (int frame = 0; frame < 60; frame++)
		{
			Host.keys.Add(KeyCode.D);
			Host.Step();
		}
		Run(1f);
		Assert.Equal(x + 3.2f, Game.player.transform.position.x, 3);

		// The slow prepare climb gives way to a command that comes early in it.
		player.PushImmediateCommand(ePlayerCommand.PlayerCommand_Prepare);
		Host.Step();
		Assert.Equal(ePlayerState.PlayerState_Preparing, player.currentPlayerState);
		player.PushCommand(ePlayerCommand.PlayerCommand_ClimbUp);
		Host.Step();
		Host.Step();
		Assert.Equal(ePlayerState.PlayerState_ClimbUp, player.currentPlayerState);
	}

	// A coin cell puts two coins on its room, new ones from the coin prefab once the pool is empty.
	[Fact]
	public void ACoinCellPutsTwoCoinsWhenThePoolIsEmpty()
	{
		StartClimb();
		InfiniteWallManager walls = Game.infiniteWallManager;
		walls.coinsQueue.Clear();
		int coins = Object.FindObjectsOfType(typeof(Coin)).Length;
		int elevators = Object.FindObjectsOfType(typeof(ElevatorControler)).Length;
		GenerateOneRoom(1, (int)WallAhead().wallType + "+B");

		Assert.Equal(coins + 2, Object.FindObjectsOfType(typeof(Coin)).Length);
		Assert.Equal(elevators, Object.FindObjectsOfType(typeof(ElevatorControler)).Length);
	}

	[Fact]
	public void SectionsChainByEntryAndExitAndSafeFloorsStayPlain()
	{
		StartClimb();
		InfiniteWallManager walls = Game.infiniteWallManager;
		WallSection first = walls.CurrentGenerateSection;
		while (walls.CurrentGenerateSection == first)
			walls.GenerateOneFloor();
		WallSection next = walls.CurrentGenerateSection;
		Assert.Same(next, first.nextSection);
		Assert.Equal(first.xOffset + first.ExitIndex * 3.2f, next.xOffset + next.EntryIndex * 3.2f, 3);

		// Floors kept for a landing hold only the plain wall of the style, and no coins.
		walls.SetSafeLandFloorCount(walls.floorCountData.globalFloorCount - Game.gameDataManager.lastPlayFloorsNum);
		int start = walls.floorCountData.safeLandStartFloor;
		while (walls.floorCountData.globalFloorCount < walls.floorCountData.safeLandEndFloor + 1)
			walls.GenerateOneFloor();
		float low = start * 2f, high = walls.floorCountData.safeLandEndFloor * 2f;
		List<Wall> safe = GameObject.FindGameObjectsWithTag("Wall").Select(w => w.GetComponent<Wall>())
			.Where(w => w.transform.position.y >= low && w.transform.position.y < high).ToList();
		Assert.NotEmpty(safe);
		Assert.All(safe, w => Assert.Contains(w.wallType, new[] { eWallType.WallType_ZhuanLou1, eWallType.WallType_MoTian1, eWallType.WallType_MiGong1 }));
		Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Coin"), c => c.transform.position.y >= low && c.transform.position.y < high);
	}

	[Fact]
	public void PiecesLeftBehindGoBackToTheirPoolsOnce()
	{
		StartClimb();
		Run(12f);
		InfiniteWallManager walls = Game.infiniteWallManager;

		List<Wall> pooled = walls.wallQueueMap.Values.SelectMany(q => q).ToList();
		Assert.True(pooled.Count >= 3);
		Assert.Equal(pooled.Count, pooled.Distinct().Count());
		Assert.All(pooled, w => Assert.False(w.gameObject.active));
		Assert.All(pooled, w => Assert.Contains(w, walls.wallQueueMap[w.wallType]));

		List<WallEdgeController> edges = walls.wallEdgeQueueMap.Values.SelectMany(q => q).ToList();
		Assert.Equal(edges.Count, edges.Distinct().Count());
		Assert.Equal(walls.coinsQueue.Count, walls.coinsQueue.Distinct().Count());
	}
}
