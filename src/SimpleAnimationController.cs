/*
 * Holds this object's animation until the player comes near, then plays it once. At start it adds
 * an event at the clip's end naming PostAnimation, which waits animationInterval seconds and plays
 * the clip again.
 */
using UnityEngine;
using System.Collections;

public class SimpleAnimationController : MonoBehaviour {
	private bool bPlayed = false;
	public float animationSpeed = 1f; 
	public float animationInterval = 2f;
	
	void Start () {
	
		foreach(AnimationState aniState in animation){
			aniState.speed = animationSpeed;
			animation.wrapMode = WrapMode.Once;

		}
		AnimationEvent evt = new AnimationEvent();
		
		evt.time = animation[animation.clip.name].length;
		evt.functionName = "PostAnimation";
		
		animation.clip.AddEvent(evt);
	}
	
	// Update is called once per frame
	void Update () {
		if(bPlayed == false)
		{
			// Fires when the object is less than 12 units above the player, or anywhere below: an
			// object at y 30 and a player at y 20 give 10, so the animation plays.
			if(this.transform.position.y -  Game.player.transform.position.y < 12f)
			{
				bPlayed = true;
				animation.Play ();
			}
		}
	}
	
	IEnumerator PostAnimation(){
		yield return new WaitForSeconds(animationInterval);
		animation.Play();
	}

	void ResetAnimationState(){
		bPlayed = false;
		animation[animation.clip.name].time = 0;
		animation.Sample ();
		animation.Stop ();
		gameObject.active = false;
	}
}
