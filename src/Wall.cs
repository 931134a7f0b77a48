/*
 * Returns a wall piece to its type's pool once the player is 8 or more units above it.
 * SetDefaultState queues the wall for its wallType, resets the animation controller that type
 * carries, and deactivates the object.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class Wall : MonoBehaviour 
{	
	public eWallType wallType;
	public WallSection parentSection;

	void Start()
	{
			
	}
	
	void Update()
	{			
		if(Game.player != null)
		{			
			// Both player states give the same 8-unit range, so flying changes nothing.
			int rangeY = 0;
			if(Game.playerController.currentPlayerState == ePlayerState.PlayerState_Flying)
			{
				rangeY = 8;
			}
			else
			{
				rangeY = 8;
			}
			
			// Example: a wall at y 20 and the player at y 28 give a difference of 8, so the wall
			// is recycled.
			if( Game.player.transform.position.y - transform.position.y >= rangeY)
			{
				SetDefaultState();	
			}
		}
	}

	public void SetDefaultState()
	{
		Game.infiniteWallManager.wallQueueMap[wallType].Enqueue(this);
			
		if( wallType == eWallType.WallType_ZhuanLouPersonThrow ||
			wallType == eWallType.WallType_MoTianPersonThrow ||
			wallType == eWallType.WallType_MiGongPersonThrow)
		{
			PersonThrowController throwController = this.gameObject.GetComponent("PersonThrowController") as PersonThrowController;
			throwController.ResetAnimationState();
		}
		else if ( wallType == eWallType.WallType_MoTianNobodyKaiChuang ||
				  wallType == eWallType.WallType_MiGongNobodyKaiChuang)
		{
			NoBodyKaiChuangAnimationController noBodyKaiChuangController = this.gameObject.GetComponent("NoBodyKaiChuangAnimationController") as NoBodyKaiChuangAnimationController;
			noBodyKaiChuangController.ResetAnimationState();	
		}
		else if ( wallType == eWallType.WallType_DaXingXing )
		{
			// This type is not deactivated recursively. It is moved a million units up before the
			// object itself is turned off.
			this.gameObject.transform.position = new Vector3(0,1000000.0f,-100);
		}
		else
		{
			this.SendMessage("ResetAnimationState",null,SendMessageOptions.DontRequireReceiver);
			this.gameObject.SetActiveRecursively(false);
		}
		
		gameObject.active = false;
	}

} // CS
