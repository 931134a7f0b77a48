/*
 * Counts down half a second from Start, then asks for its own destruction; values at or below -50
 * mean the count never started.
 */
using UnityEngine;

public class HatNotiSelf : MonoBehaviour {

    float showTimeMax = 0.5f;
    float showTime = -100.0f;

	void Start () {
        showTime = showTimeMax;
	}
	
	void Update () {
        if (showTime >= 0.0f)
        {
            showTime -= Time.deltaTime;
        }
        else if (showTime > -50.0f)
        {
            Destroy(this.gameObject,0.01f);
        }
	}
}
