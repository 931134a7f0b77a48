using UnityEngine;
using Xunit;

public class ObstacleTests : TestHost
{
	// An obstacle from its prefab, placed as the wall's generator places it: on the floor that the
	// climber climbs into, or one above it, at its distance from the wall.
	private static GameObject Put(string prefab, float z = 0f, int floorsHigher = 0)
	{
		GameObject go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/" + prefab));
		go.transform.position = new Vector3(Game.player.transform.position.x, Game.playerController.baseHeight + 0.1f + 2 * floorsHigher, z);
		return go;
	}

	[Theory]
	[InlineData("Elevator1", -0.75f, ePlayerState.PlayerState_Hitted, null)]
	[InlineData("DaXingXing", 0f, ePlayerState.PlayerState_Hitted, null)]
	[InlineData("ZhuanLouZuoKaiChuang45", 0f, ePlayerState.PlayerState_HandNipped, "glassBroken")]
	[InlineData("OutthrustF", 0f, ePlayerState.PlayerState_HandNipped, "hitAdvertiseBoard")]
	[InlineData("MoTianFengShan", 0f, ePlayerState.PlayerState_BlowDown, null)]
	public void EachObstacleEndsTheClimbWithItsFall(string prefab, float z, ePlayerState fall, string sound)
	{
		StartClimb();
		Run(0.5f);
		Put(prefab, z);
		Run(0.5f);

		Assert.Equal(fall, Game.playerController.currentPlayerState);
		Assert.True(Game.playerController.IsFalling);
		if (sound != null)
			Assert.Contains(Host.records, r => r.Key == "audio" && r.Value.Contains(sound));
	}

	// A section's H cell puts a long static elevator, from its pool or, the pool empty, a new one,
	// on that room's floor, where it shows and knocks the climber off.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AStaticElevatorFromTheSectionDataEndsTheClimb(bool poolEmpty)
	{
		StartClimb();
		Run(0.5f);
		InfiniteWallManager walls = Game.infiniteWallManager;
		if (poolEmpty)
			walls.elevator1StaticQueue.Clear();
		int generated = walls.floorCountData.globalFloorCount;
		walls.floorCountData.globalFloorCount = (int)System.Math.Round((Game.playerController.baseHeight + 0.1f) / 2f);
		int room = (int)System.Math.Round((Game.player.transform.position.x - walls.CurrentGenerateSection.xOffset) / 3.2f);
		GenerateOneRoom(room, (int)WallAhead().wallType + "+H");
		walls.floorCountData.globalFloorCount = generated;
		Run(0.5f);

		Assert.Contains(Object.FindObjectsOfType(typeof(ElevatorControler)), e => ((ElevatorControler)e).elevatorType == eElevatorType.ElevatorType_StaticElevator1);
		Assert.Equal(ePlayerState.PlayerState_Hitted, Game.playerController.currentPlayerState);
	}

	// A figure throws from its window and a window swings its object out; either falls on the
	// climber below, and breaks on a helmet while the climb goes on.
	[Theory]
	[InlineData("ZhuanLouPersonThrow", false)]
	[InlineData("ZhuanLouPersonThrow", true)]
	[InlineData("MoTianNobodyKaiChuang", false)]
	[InlineData("MoTianNobodyKaiChuang", true)]
	public void AThrownOrDroppedObjectFallsOnTheClimberBelow(string window, bool helmet)
	{
		StartClimb();
		Run(0.5f);
		if (helmet)
		{
			Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel = 1;
			Game.daoJumManager.AddHatToPlayer();
		}
		Put(window, 0f, 2);
		Assert.True(RunUntil(() => Host.records.Exists(r => r.Key == "audio" && r.Value.Contains("tvBroken"))));

		Assert.NotEmpty(Object.FindObjectsOfType(typeof(ExplosionEffect)));
		Run(0.1f);
		Assert.Equal(!helmet, Game.playerController.IsFalling);
		if (!helmet)
			Assert.Equal(ePlayerState.PlayerState_Hitted, Game.playerController.currentPlayerState);
	}

	// A hand on the sill of a shutter that is down is nipped: here the right one alone.
	[Fact]
	public void TheShutterNipsTheRightHandOnItsSill()
	{
		StartClimb();
		Run(0.5f);
		GameObject shutter = Put("ZhuanLouJuanLian", 0f, 1);
		shutter.transform.position += new Vector3(1.9f, 0, 0);
		AnimationState closing = shutter.GetComponent<Animation>()["juanLian"];
		Assert.True(RunUntil(() =>
		{
			closing.normalizedTime = 0.95f;
			return Game.playerController.currentPlayerState == ePlayerState.PlayerState_HandNipped;
		}));
	}

	[Theory]
	[InlineData("invincible")]
	[InlineData("protected")]
	[InlineData("flying")]
	public void InvincibleProtectedOrFlyingClimbersIgnoreFalls(string state)
	{
		StartClimb();
		PlayerController player = Game.playerController;
		if (state == "invincible")
			Game.gameState = eGameState.GameState_Invincible;
		else if (state == "protected")
			player.isPausePretecting = true;
		else
			player.currentPlayerState = ePlayerState.PlayerState_Flying;

		player.PushImmediateCommand(ePlayerCommand.PlayerCommand_Hitted);
		player.PushImmediateCommand(ePlayerCommand.PlayerCommand_HandNipped);
		player.PushImmediateCommand(ePlayerCommand.PlayerCommand_BlowDown);
		Assert.DoesNotContain(ePlayerCommand.PlayerCommand_Hitted, player.commandQueue);
		Assert.DoesNotContain(ePlayerCommand.PlayerCommand_HandNipped, player.commandQueue);
		Assert.DoesNotContain(ePlayerCommand.PlayerCommand_BlowDown, player.commandQueue);
	}
}
