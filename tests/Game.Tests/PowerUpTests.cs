/*
 * Checks the four pickups and two boosts during a climb by placing a prefab at the climber,
 * running simulated time, and reading coins, item state, player state and landing floors. Levels
 * sets all four item levels at once. Those levels decide what a pickup does, which skill buttons
 * show and whether the generator offers an item. Put places a pickup at the climber, 0.2 units
 * nearer in z and optionally higher. Click sets the caption Host treats as pressed and steps one
 * frame.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PowerUpTests : TestHost
{
	private static void Levels(int level)
	{
		DaoJuItemLevel l = Game.gameDataManager.gameData.daoJuItemLevel;
		// The chained assignment gives all four fields the same level.
		l.daJinBiLevel = l.ciTieLevel = l.maoZiLevel = l.huoJianBeiBaoLevel = level;
	}

	// A pickup from its prefab, where the climber's head will meet it.
	private static GameObject Put(string prefab, float above = 0f)
	{
		GameObject go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/" + prefab));
		go.transform.position = Game.player.transform.position + new Vector3(0, above, -0.2f);
		return go;
	}

	[Fact]
	public void TheBigCoinPaysItsLevelsValue()
	{
		StartClimb();
		Levels(2);
		int coins = Game.gameDataManager.lastPlayCoinsNum;
		Put("Coin_big");
		Run(0.2f);
		// At level 2 the big coin adds 75. It sets use4DaoJu[0], while the rocket sets
		// use4DaoJu[3].
		Assert.Equal(coins + 75, Game.gameDataManager.lastPlayCoinsNum);
		Assert.True(Game.gameDataManager.use4DaoJu[0]);
	}

	[Fact]
	public void TheMagnetPullsCoinsInForItsTime()
	{
		StartClimb();
		Levels(1);
		Put("CiTie");
		Run(0.2f);
		Assert.True(Game.daoJumManager.Citie_IfIn());

		// A coin four units aside comes to the climber by itself.
		GameObject coin = Game.infiniteWallManager.coinsQueue.Dequeue();
		// The coin is taken from the generator's pool and activated by hand. It turning inactive
		// 0.5 s later means it was collected.
		coin.active = true;
		coin.transform.position = Game.player.transform.position + new Vector3(4f, 1f, -0.5f);
		Run(0.5f);
		Assert.False(coin.active);

		// Six more seconds outlast the level-1 magnet.
		Run(6f);
		Assert.False(Game.daoJumManager.Citie_IfIn());
	}

	[Fact]
	public void TheHelmetShieldsFromFallingObjectsOnlyWhileItLasts()
	{
		StartClimb();
		Levels(1);
		Put("HatProperty0");
		Run(0.2f);
		Assert.True(Game.daoJumManager.GetHat);
		Assert.True(Game.uiController.gameHatBarPage.active);

		// With the helmet on, a thrown object starts no fall.
		Put("PersonThrowObj0");
		Run(0.2f);
		Assert.False(Game.playerController.IsFalling);

		// An elevator still knocks the climber off.
		Put("Elevator1", -1f);
		Run(0.2f);
		Assert.Equal(ePlayerState.PlayerState_Hitted, Game.playerController.currentPlayerState);
	}

	// Items met with no level bought (a save without the field) leave nothing half done: no
	// helmet is counted as worn, the magnet is taken for nothing, and the rocket flies.
	[Fact]
	public void ItemsWithNoLevelBoughtLeaveNoStuckState()
	{
		StartClimb();
		Levels(0);
		Put("HatProperty0");
		GameObject magnet = Put("CiTie");
		Run(0.2f);
		Assert.False(Game.daoJumManager.GetHat);
		// Unity's == compares a destroyed object as equal to null, so the magnet was destroyed
		// when touched.
		Assert.True(magnet == null);
		Assert.False(Game.daoJumManager.Citie_IfIn());

		Game.daoJumManager.Rocket();
		// One frame step is enough for the rocket to set Flying.
		Host.Step();
		Assert.Equal(ePlayerState.PlayerState_Flying, Game.playerController.currentPlayerState);
		Assert.True(Game.gameDataManager.use4DaoJu[3]);
	}

	private static void Click(string caption)
	{
		Host.guiPress = caption;
		Host.Step();
	}

	// The on-screen skill buttons of the items owned spend 50 of the 300 energy a climb starts with.
	[Fact]
	public void TheSkillButtonsSpendTheClimbsEnergy()
	{
		StartClimb();
		Levels(1);
		Host.Step();
		// With level 1, all three skill buttons show, after the Off toggle and before the energy
		// label of 300.
		Assert.Equal(new[] { "button Off", "button Magnet", "button hat", "button Rocket", "label Energy: 300" }, Host.guiShown);

		// Pressing Off switches the caption to On before the skills are used.
		Click("Off");
		Click("Magnet");
		Assert.Contains("button On", Host.guiShown);
		Assert.True(Game.daoJumManager.Citie_IfIn());
		Click("hat");
		Assert.True(Game.daoJumManager.GetHat);
		Click("Rocket");
		Host.Step();
		Assert.Equal(ePlayerState.PlayerState_Flying, Game.playerController.currentPlayerState);
		// Three skills at 50 each: 300 - 150 = 150, shown on the label and as 0.5 on the
		// EnergyBar.
		Assert.Contains("label Energy: 150", Host.guiShown);
		Assert.Equal(150 / 300f, GameObject.Find("EnergyBar").GetComponent<UIProgressBar>().Value, 3);

		// With 40 left, below the cost of 50, the Magnet press spends nothing.
		Game.skillManager.energy = 40;
		Click("Magnet");
		Assert.Contains("label Energy: 40", Host.guiShown);
	}

	[Fact]
	public void TheRocketFliesToTheSafeFloorsAndLands()
	{
		StartClimb();
		Levels(1);
		Run(1f);
		int from = Game.gameDataManager.lastPlayFloorsNum;
		Put("HuoJianBag");
		Run(0.2f);
		Assert.Equal(ePlayerState.PlayerState_Flying, Game.playerController.currentPlayerState);
		// Level 1 flies 30 floors; the landing floors start two above.
		int safeStart = Game.infiniteWallManager.floorCountData.safeLandStartFloor;
		// The start is from + 30 + 2, with one floor of slack for a floor climbed between reading
		// from and the pickup.
		Assert.InRange(safeStart, from + 32, from + 33);

		Assert.True(RunUntil(() => Game.playerController.currentPlayerState == ePlayerState.PlayerState_ClimbUp, 10f));
		// Landing, seen as ClimbUp within 10 s, is at most one floor below the start of the safe
		// range.
		Assert.True(Game.gameDataManager.lastPlayFloorsNum >= safeStart - 1);
		Assert.False(Game.daoJumManager.huoJianBagController.getHuoJianBag);
		Assert.False(Game.playerController.IsFalling);
	}

	[Theory]
	[InlineData(true, 80, 2)]
	[InlineData(false, 200, 3)]
	public void ABoostSpendsOneAndFliesItsFloorsForItsFactor(bool lamp, int floors, int factor)
	{
		StartClimb();
		ZhuangBeiCount counts = Game.gameDataManager.gameData.zhuangBeiCount;
		// One of each, so each case can show that the other count is left untouched.
		counts.jieZuXianDeng = counts.pingBuQingYun = 1;
		int from = Game.gameDataManager.lastPlayFloorsNum;
		if (lamp)
			Game.uiController.OnPressedJieZuXianDengBtn();
		else
			Game.uiController.OnPressedPingBuQingYunBtn();
		Run(0.2f);

		Assert.Equal(lamp ? 0 : 1, counts.jieZuXianDeng);
		Assert.Equal(lamp ? 1 : 0, counts.pingBuQingYun);
		Assert.Equal(factor, Game.gameDataManager.lastPlayFactor);
		// Trace: the lamp flies 80 floors with factor 2, so landing starts at from + 82; the other
		// boost flies 200 with factor 3, from + 202.
		Assert.Equal(from + floors + 2, Game.infiniteWallManager.floorCountData.safeLandStartFloor);
		Assert.Equal(ePlayerState.PlayerState_Flying, Game.playerController.currentPlayerState);
		Assert.True(RunUntil(() => Game.playerController.currentPlayerState == ePlayerState.PlayerState_ClimbUp, 20f));
		Assert.True(Game.gameDataManager.lastPlayFloorsNum >= from + floors);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void AnItemIsOnlyOfferedOnceItsLevelIsBought(int level)
	{
		StartClimb();
		Levels(level);
		// Property_GenerateSub is private and is called by reflection at y = -50, so what it
		// places can be told apart below y = -40.
		MethodInfo offer = typeof(InfiniteWallManager).GetMethod("Property_GenerateSub", BindingFlags.Instance | BindingFlags.NonPublic);
		HashSet<string> offered = new HashSet<string>();
		for (int second = 0; second < 30; second++)
		{
			offer.Invoke(Game.infiniteWallManager, new object[] { new Vector3(0, -50, 0) });
			// Any behaviour below -40 other than a Wall counts as an offered item.
			foreach (MonoBehaviour item in Object.FindObjectsOfType(typeof(MonoBehaviour)))
				if (item.transform.position.y < -40 && !(item is Wall))
					offered.Add(item.GetType().Name);
			Host.Step();
			Run(1f);
		}
		// The question mark is offered whatever the levels.
		Assert.Contains("WenHaoController", offered);
		string[] items = { "Coin_big", "HuoJianBagTrigger", "CitieTrigger", "HatTrigger" };
		// At level 0 none of the four items may appear; at level 1 all four must.
		if (level == 0)
			Assert.Empty(offered.Intersect(items));
		else
			Assert.Equal(items.OrderBy(n => n), offered.Intersect(items).OrderBy(n => n));
	}
}
