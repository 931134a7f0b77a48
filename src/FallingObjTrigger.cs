/*
 * Fires a one-shot hit when an object whose root is tagged Player enters the trigger and
 * getHuoJianBag is false. Unless the player is falling, it plays the animation, the sound and an
 * ExplosionEffect clone, and without GetHat it pushes a Hitted command. ResetAnimation rewinds the
 * clip and re-arms the trigger.
 */
using UnityEngine;

public class FallingObjTrigger : MonoBehaviour {
	public ExplosionEffect ex;
	
	private bool isCollided = false;
	
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if(!isCollided && other.transform.root.tag == "Player" && !Game.daoJumManager.huoJianBagController.getHuoJianBag) {
			// Latched even while the player is falling, so such a contact still uses up the
			// trigger until ResetAnimation.
			isCollided = true;
			if(!Game.playerController.IsFalling){
				if(animation != null) {
					animation.Play();
				}
				GameObject audioManager = GameObject.FindGameObjectWithTag("AudioManager");
				((AudioManager)audioManager.GetComponent("AudioManager")).PlayTvBrokenMusic();
				if(ex != null) {
					ExplosionEffect ee = (ExplosionEffect)Object.Instantiate(ex);
					ee.transform.position = transform.position + new Vector3(0, -2, -1);
				}
				if(!Game.daoJumManager.GetHat){//if not hascollider, the player will be hitted
					Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_Hitted);
				}
			}
		}
	}
	
	public void ResetAnimation() {
		if(animation != null) {
			animation[animation.clip.name].normalizedTime = 0;
			animation.Sample();
		}
		isCollided = false;
	}
	
}
