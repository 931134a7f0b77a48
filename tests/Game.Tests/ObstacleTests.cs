using UnityEngine;
using Xunit;

public class ObstacleTests : TestHost
{
	// An obstacle from its prefab, placed so that its trigger meets the climber's head.
	private static GameObject Put(string prefab, float above)
	{
		GameObject go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/" + prefab));
		go.transform.position = Game.player.transform.position + new Vector3(0, above, 0);
		return go;
	}

	[Theory]
	[InlineData("Elevator1", -1f, ePlayerState.PlayerState_Hitted, null)]
	[InlineData("PersonThrowObj0", 0.85f, ePlayerState.PlayerState_Hitted, "tvBroken")]
	[InlineData("DaXingXing", -1f, ePlayerState.PlayerState_Hitted, null)]
	[InlineData("ZhuanLouZuoKaiChuang45", -1f, ePlayerState.PlayerState_HandNipped, "glassBroken")]
	[InlineData("OutthrustF", -1f, ePlayerState.PlayerState_HandNipped, "hitAdvertiseBoard")]
	[InlineData("MoTianFengShan", -1f, ePlayerState.PlayerState_BlowDown, null)]
	public void EachObstacleEndsTheClimbWithItsFall(string prefab, float above, ePlayerState fall, string sound)
	{
		StartClimb();
		Run(0.5f);
		Put(prefab, above);
		Run(0.3f);

		Assert.Equal(fall, Game.playerController.currentPlayerState);
		Assert.True(Game.playerController.IsFalling);
		if (sound != null)
			Assert.Contains(Host.records, r => r.Key == "audio" && r.Value.Contains(sound));
	}

	[Fact]
	public void AThrowingWindowDropsItsObjectOnTheClimberBelow()
	{
		StartClimb();
		Run(0.5f);
		GameObject window = Put("ZhuanLouPersonThrow", 4f);
		Run(3f);
		Assert.Equal(ePlayerState.PlayerState_Hitted, Game.playerController.currentPlayerState);
		Assert.NotNull(Object.FindObjectsOfType(typeof(ExplosionEffect)));
	}

	[Fact]
	public void TheShutterNipsAHandOnTheSillAsItCloses()
	{
		StartClimb();
		Run(0.5f);
		GameObject shutter = Put("ZhuanLouJuanLian", 0.4f);
		Host.Step();
		// The shutter is almost down as the climber's hands reach its sill.
		shutter.transform.position = Game.player.transform.position + new Vector3(0, 0.4f, 0);
		shutter.GetComponent<Animation>()["juanLian"].normalizedTime = 0.95f;
		Host.Step();
		Host.Step();
		Assert.Equal(ePlayerState.PlayerState_HandNipped, Game.playerController.currentPlayerState);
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
