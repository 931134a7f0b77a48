/*
 * Switches itself off when there is no player. Otherwise, when a Player-rooted collider enters the
 * trigger, it nips the player's hand and plays a glass sound, unless getHuoJianBag is set or the
 * player is falling.
 */
using UnityEngine;

public class SimpleColliderController : MonoBehaviour {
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
		if (other.transform.root.tag == "Player" && !Game.daoJumManager.huoJianBagController.getHuoJianBag && !Game.playerController.IsFalling) {
			Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_HandNipped);
			Game.audioManager.PlayGlassBrokenMusic();
		}
	}
}
