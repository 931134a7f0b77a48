/*
 * Plays a throw animation once the player comes close below, and hands out a falling object from a
 * per-wall-type pool kept in the infinite wall manager. InstanceDroppingObj takes a pooled or new
 * object and pins it to the Dummy child. SetDroppingObjFlag lets Update move that object down.
 * RecycleDroppingObj, reached from PostAnimation or ResetAnimationState, detaches the object and
 * puts it back in its queue.
 */
using UnityEngine;
using System.Collections;

// Just like the personhit
public class PersonThrowController : MonoBehaviour {
	public float animationSpeed = 1f;
	public float animationInterval = 2f;
	public int floorNumAbovePlayer = 3;		// when player's position is floorNumAbovePlayer*2 below the prop, the prop will start animation
	
	private bool tvCanFall;
	private Transform tvTransform;

	private bool hasAppear;
	
	private GameObject droppingObj;
	
	// Use this for initialization
	void Start () {
		// wrapMode is set on the whole Animation, so each clip plays once per Play call.
		foreach (AnimationState state in animation) {
			state.speed = animationSpeed;
			animation.wrapMode = WrapMode.Once;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!hasAppear) {
			// With the default of 3, the animation starts once the prop is less than 6 units above
			// the player; hasAppear allows one start until ResetAnimationState clears it.
			if (transform.position.y - Game.player.transform.position.y < floorNumAbovePlayer*2) {
				hasAppear = true;
				animation.Play();
			}
		}
		
		if (tvCanFall && droppingObj != null) {
			// Moves the object 5 units per second down its own local y axis.
			droppingObj.transform.Translate(0, -5 * Time.deltaTime, 0);
		}
	}
	
	void InstanceDroppingObj() {
		Game.audioManager.PlayOpenWindowMusic();
		// Cleared so that the new object stays at the Dummy until SetDroppingObjFlag is called.
		tvCanFall = false;
		Wall wall = this.gameObject.GetComponent("Wall") as Wall;
		if (wall.wallType == eWallType.WallType_ZhuanLouPersonThrow) {
			// A queued object is reused before a new one is instantiated.
			if (Game.infiniteWallManager.personThrowObjQueueMap[eWallType.WallType_ZhuanLouPersonThrow].Count > 0) {
				droppingObj = Game.infiniteWallManager.personThrowObjQueueMap[eWallType.WallType_ZhuanLouPersonThrow].Dequeue();
			}
			else {
				// Random.Range with ints excludes the upper bound, so this picks an index from 0
				// to 3; the other wall types use 4 to 8 and 9 to 11.
				int objIndex = Random.Range(0,4);
				droppingObj = Instantiate(Game.infiniteWallManager.GetPersonThrowObj(objIndex)) as GameObject;
			}
		}
		else if (wall.wallType == eWallType.WallType_MoTianPersonThrow) {
			if (Game.infiniteWallManager.personThrowObjQueueMap[eWallType.WallType_MoTianPersonThrow].Count > 0) {
				droppingObj = Game.infiniteWallManager.personThrowObjQueueMap[eWallType.WallType_MoTianPersonThrow].Dequeue();
			}
			else {
				int objIndex = Random.Range(4,9);
				droppingObj = Instantiate(Game.infiniteWallManager.GetPersonThrowObj(objIndex)) as GameObject;
			}
		}
		else if (wall.wallType == eWallType.WallType_MiGongPersonThrow) {
			if (Game.infiniteWallManager.personThrowObjQueueMap[eWallType.WallType_MiGongPersonThrow].Count > 0) {
				droppingObj = Game.infiniteWallManager.personThrowObjQueueMap[eWallType.WallType_MiGongPersonThrow].Dequeue();
			}
			else {
				int objIndex = Random.Range(9,12);
				droppingObj = Instantiate(Game.infiniteWallManager.GetPersonThrowObj(objIndex)) as GameObject;
			}
		}
		droppingObj.SetActiveRecursively(true);
		droppingObj.transform.parent = transform.FindChild("Dummy");
		droppingObj.transform.localPosition = Vector3.zero;
		
		Animation droppingObjAnimation = droppingObj.GetComponentInChildren<Animation>();
		if (droppingObjAnimation != null) {
			print ( droppingObjAnimation.name + "  " + droppingObjAnimation[droppingObjAnimation.clip.name].normalizedTime);
		}
	}
	
	void SetDroppingObjFlag() {
		tvCanFall = true;
	}
	
	IEnumerator PostAnimation() {
		yield return new WaitForSeconds(animationInterval);
		RecycleDroppingObj();
		// Recycling before Play means the next throw starts with no object attached.
		animation.Play ();
	}
	
	public void ResetAnimationState() {
		// Rewinding to time 0 and sampling leaves the object posed at the first frame when it is
		// stopped.
		animation[animation.clip.name].time = 0;
		animation.Sample ();
		animation.Stop();
		hasAppear = false;
		tvCanFall = false;
		
		RecycleDroppingObj();
		
		gameObject.SetActiveRecursively(false);
	}
	
	void RecycleDroppingObj() {
		if (droppingObj != null) {
			transform.FindChild("Dummy").DetachChildren();
			// Parks the object at (0, 0, 5) before it goes back into the queue for its wall type.
			// Objects from other wall types are not queued, but they are still deactivated.
			droppingObj.transform.position = new Vector3(0, 0, 5);
			
			Wall wall = this.gameObject.GetComponent("Wall") as Wall;
			if (wall.wallType == eWallType.WallType_ZhuanLouPersonThrow) {
				Game.infiniteWallManager.personThrowObjQueueMap[eWallType.WallType_ZhuanLouPersonThrow].Enqueue(droppingObj);
			}
			else if (wall.wallType == eWallType.WallType_MoTianPersonThrow) {
				Game.infiniteWallManager.personThrowObjQueueMap[eWallType.WallType_MoTianPersonThrow].Enqueue(droppingObj);
			}
			else if (wall.wallType == eWallType.WallType_MiGongPersonThrow) {
				Game.infiniteWallManager.personThrowObjQueueMap[eWallType.WallType_MiGongPersonThrow].Enqueue(droppingObj);
			}
			
			FallingObjTrigger trigger = droppingObj.GetComponentInChildren<FallingObjTrigger>();
			if ( (trigger != null) ) {
				trigger.ResetAnimation();
			}
			
			droppingObj.SetActiveRecursively(false);
			droppingObj = null;
		}
	}
}
