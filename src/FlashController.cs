/*
 * Pulses the object's colour with iTween and hides it once flashTime seconds have passed or the
 * player starts falling; ResetFlash restarts the count.
 */
using UnityEngine;

public class FlashController : MonoBehaviour {
	public float flashTime;
	float accumulatedTime;
	
	void Start () {
		iTween.ColorTo(gameObject,iTween.Hash("color",new Color(0.5f,0.5f,0.5f,0.5f),"time",0.5f,"loopType",iTween.LoopType.pingPong));
	}
	
	void Update () {
		if(accumulatedTime > flashTime)
		{
			gameObject.SetActiveRecursively(false);
		}
		accumulatedTime += Time.deltaTime;
		if(Game.playerController.IsFalling)
		{
			gameObject.SetActiveRecursively(false);
		}
	}
	
	public void ResetFlash(){
		accumulatedTime = 0.0f;
	}
}
