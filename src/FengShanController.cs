using UnityEngine;

public class FengShanController : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
		// Without a player the fan is switched off and its animation never starts.
		if(Game.player == null) {
			gameObject.active = false;
			return;
		}
		animation[animation.clip.name].wrapMode = WrapMode.Loop;
		animation.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
