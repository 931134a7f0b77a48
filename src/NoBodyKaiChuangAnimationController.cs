/*
 * Plays a window animation once the wall gets close above the player, and hands out and takes back
 * the thrown object held under the "DroppingObj" child. Thrown objects come from, and return to,
 * the Game.infiniteWallManager queue for this wall's type, so they are reused across walls.
 * PostAnimation waits animationInterval, recycles the object and replays the clip.
 * ResetAnimationState rewinds everything and deactivates the wall so it can appear again.
 */
using UnityEngine;
using System.Collections;

public class NoBodyKaiChuangAnimationController : MonoBehaviour {
	public float animationSpeed = 1.0f;
	public float animationInterval = 2f;
	public int floorNumAbovePlayer = 3;
	
	private bool hasAppear = false;
	private GameObject droppingObj;
	
	void Start() {
		foreach (AnimationState animationState in animation) {
			animationState.speed = animationSpeed;
		}
	}
	
	void Update() {
		if (!hasAppear) {
			// With floorNumAbovePlayer at 3, the animation starts once the wall is less than 6
			// world units above the player, and it plays only once until hasAppear is reset.
			if (transform.position.y - Game.player.transform.position.y < floorNumAbovePlayer * 2) {
				hasAppear = true;
				animation.Play();
			}
		}
	}
	
	IEnumerator PostAnimation() {
		yield return new WaitForSeconds(animationInterval);
		RecycleDroppingObj();
		animation.Play();
	}
	
	void ThrowObj() {
		Wall tmpWallScript = gameObject.GetComponent("Wall") as Wall;
		if (tmpWallScript.wallType == eWallType.WallType_MoTianNobodyKaiChuang) {
			if (Game.infiniteWallManager.nobodyThrowObjQueueMap[eWallType.WallType_MoTianNobodyKaiChuang].Count > 0) {
				droppingObj = Game.infiniteWallManager.nobodyThrowObjQueueMap[eWallType.WallType_MoTianNobodyKaiChuang].Dequeue();
			}else {
				// Random.Range with ints excludes the maximum: MoTian walls pick prefab 0 to 3,
				// MiGong walls pick 4 to 6.
				int randomIndex = Random.Range(0, 4);
				droppingObj = Instantiate(Game.infiniteWallManager.GetNobodyThrowObj(randomIndex)) as GameObject;
			}
		}else if (tmpWallScript.wallType == eWallType.WallType_MiGongNobodyKaiChuang) {
			if (Game.infiniteWallManager.nobodyThrowObjQueueMap[eWallType.WallType_MiGongNobodyKaiChuang].Count > 0) {
				droppingObj = Game.infiniteWallManager.nobodyThrowObjQueueMap[eWallType.WallType_MiGongNobodyKaiChuang].Dequeue();
			}else {
				int randomIndex = Random.Range(4, 7);
				droppingObj = Instantiate(Game.infiniteWallManager.GetNobodyThrowObj(randomIndex)) as GameObject;
			}
		}
		// Objects taken from the pool were deactivated on recycling, so they must be turned back
		// on.
		droppingObj.SetActiveRecursively(true);
		droppingObj.transform.parent = transform.FindChild("DroppingObj");
		droppingObj.transform.localPosition = Vector3.zero;
	}
	
	public void ResetAnimationState() {
		// Setting the time to 0 and sampling shows the first frame before stopping; Stop alone
		// would leave the last pose on screen.
		animation[animation.clip.name].time = 0;
		animation.Sample();
		animation.Stop();
		
		hasAppear = false;
		RecycleDroppingObj();
		gameObject.SetActiveRecursively(false);
	}
	
	void RecycleDroppingObj() {
		if (droppingObj != null) {
			// The object is detached before pooling so it no longer moves with this wall.
			transform.FindChild("DroppingObj").DetachChildren();
			Wall tmpWallScript = gameObject.GetComponent("Wall") as Wall;
			if (tmpWallScript.wallType == eWallType.WallType_MoTianNobodyKaiChuang) {
				Game.infiniteWallManager.nobodyThrowObjQueueMap[eWallType.WallType_MoTianNobodyKaiChuang].Enqueue(droppingObj);
			}else if (tmpWallScript.wallType == eWallType.WallType_MiGongNobodyKaiChuang) {
				Game.infiniteWallManager.nobodyThrowObjQueueMap[eWallType.WallType_MiGongNobodyKaiChuang].Enqueue(droppingObj);
			}
			NoBodyDroppingObj objScript = droppingObj.GetComponentInChildren<NoBodyDroppingObj>();
			if (objScript != null) {
				// The arc is restarted so the object begins from the top when it is reused.
				objScript.ResetAnimation();
			}
			droppingObj.SetActiveRecursively(false);
			droppingObj = null;
		}
	}
}
