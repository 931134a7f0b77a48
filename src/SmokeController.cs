using UnityEngine;

public class SmokeController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if (Game.player == null) {
			gameObject.active = false;
			return;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other) {
		// Smoke is ignored while invincible or already falling, so it never pushes a second fall.
		if (other.transform.root.tag == "Player" && Game.gameState != eGameState.GameState_Invincible && !Game.playerController.IsFalling) {
			Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_BlowDown);
		}
	}
}
