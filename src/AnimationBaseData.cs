/*
 * Holds one animation's ID, name, front and back cancel time values, and horizontal and vertical
 * move distances, all set together by the constructor.
 */
using UnityEngine;

public struct AnimationBaseData {
	public int animationID;
	public string animationName; 
	public float frontCancelTimeSeg;
	public float backCancelTimeSeg;
	public float horizontalMoveDis;
	public float verticalMoveDis;
	
	public AnimationBaseData(int id, string name, float frontCancelTime, float backCancelTime, float hMoveDis, float vMoveDis) {
		animationID = id;
		animationName = name; 
		frontCancelTimeSeg = frontCancelTime;
		backCancelTimeSeg = backCancelTime;
		horizontalMoveDis = hMoveDis;
		verticalMoveDis = vMoveDis;
	}
}
