/*
 * Plays the prop's animation while it is near the player and, late in each cycle, pushes a
 * hand-nipped command when the prop's bottom box overlaps either of the player's hand boxes.
 */
using UnityEngine;

public class JuanLianController : MonoBehaviour {
	private Transform bottom;
	private BoxCollider bottomCollider;
	private BoxCollider lHandCollider;
	private BoxCollider rHandCollider;
	
	// Use this for initialization
	void Start () {
		// With no player, the object is switched off before any collider lookup.
		if (Game.player == null) {
			gameObject.active = false;
			return;
		}
		
		bottom = transform.FindChild("polySurface153");
		bottomCollider = bottom.GetComponent<BoxCollider>();
		
		Transform lHand = Game.player.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand");
		lHandCollider = lHand.GetComponent<BoxCollider>();
		
		Transform rHand = Game.player.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand");
		if (rHand != null) {
			rHandCollider = rHand.GetComponent<BoxCollider>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Game.player == null) {
			return;
		}
		
		if (animation == null) {
			return;
		}
		
		// Starts the clip once the prop is less than 10 units above the player and the clip isn't
		// already playing.
		if (transform.position.y - Game.player.transform.position.y < 10f && !animation.IsPlaying(animation.clip.name)) {
			animation.Play ();
		}

		if (Game.player.transform.position.y - transform.position.y > 6f && animation.IsPlaying(animation.clip.name)) {
			animation.Stop ();
		}
		
		// Between normalized times 0.1 and 0.5 neither check matches, so the last speed set stays:
		// at 0.3 the clip still runs at 2.29, set when it was at or below 0.1.
		if (animation[animation.clip.name].normalizedTime >= 0.5f) {
			animation[animation.clip.name].speed = 13.6f;	// perform the backward effect
		}
		
		if (animation[animation.clip.name].normalizedTime <= 0.1f) {
			animation[animation.clip.name].speed = 2.29f;	// wait its position to reach the ground
		}
		
		// The overlap test needs both hand colliders, so a missing right hand skips it every
		// frame.
		if (lHandCollider == null|| rHandCollider == null) {
			return;
		}
		// The player is nipped only past 90% of the clip, and only while either hand's bounds
		// touch the bottom's bounds.
		if (animation[animation.clip.name].normalizedTime > 0.9f) {		// wether the hands have touched the floor
			if (bottomCollider.bounds.Intersects(lHandCollider.bounds) || bottomCollider.bounds.Intersects(rHandCollider.bounds)) {
				Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_HandNipped);
			}
		}
	}
}
