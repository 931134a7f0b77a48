/*
 * Moves a thrown object along a half-second arc, and after that it falls at 5 units per second.
 * Angle runs from π/2 down to 0 at π per second. Position goes from its starting point to 1.4
 * units lower and 2 units back on local z. ResetAnimation restarts the arc.
 */
using UnityEngine;

public class NoBodyDroppingObj : MonoBehaviour {
	private Vector3 originPos;
	private Animation childAnimation;
	private float angle = Mathf.PI * 0.5f;
	
	void Start() {
		childAnimation = transform.GetChild(0).animation;
		originPos = transform.localPosition;
		originPos.y -= 1.4f;
	}
	
	void Update() {
		if (angle > 0) {
			transform.localPosition = originPos + new Vector3(0, 1.4f * Mathf.Sin(angle), -2f * Mathf.Cos(angle));
			if (angle > 0) {
				angle -= Mathf.PI * Time.deltaTime;
			}
		}else {
			transform.Translate(0, -5 * Time.deltaTime, 0);
		}
	}
	
	public void ResetAnimation() {
		FallingObjTrigger triggerScript = transform.GetChild(0).GetComponent<FallingObjTrigger>();
		if (triggerScript != null) {
			triggerScript.ResetAnimation();
		}
		// originPos is not recomputed here, so a restarted arc uses the position captured in
		// Start.
		angle = Mathf.PI * 0.5f;
	}
}
