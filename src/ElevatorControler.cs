/*
 * Runs a pooled elevator obstacle. Its looping half-speed animation starts once the elevator is
 * less than 14 units above the player. It hits the player at most once, and it returns to its
 * InfiniteWallManager queue when the player is more than 10 units above it. RecycleElevator
 * rewinds the animation and clears both flags, so a reused elevator acts like a new one.
 */
using UnityEngine;

public class ElevatorControler : MonoBehaviour {
	
	private bool collided = false;
    private bool hasAppear;		//是否已经放出
	
	public eElevatorType elevatorType;
		
	public void Start()
	{
		foreach(AnimationState state in transform.root.animation)
	    {
	        state.speed = 0.5f;
	    }
		
		transform.root.animation.wrapMode = WrapMode.Loop;
	}
	
	public void Update()
	{
        if (!hasAppear)
        {
            if ((transform.root.position.y - Game.player.transform.position.y < 14.0f))
            {
                hasAppear = true;
                if (transform.root.animation!=null)
                {
                    transform.root.animation.Play();
                }
            }
        }
		if (Game.player.transform.position.y - transform.root.position.y > 10.0f){
			RecycleElevator();
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if(collided){
			return;
		}
		// No hit lands while the rocket pack is worn or the player is already falling.
		if (collider.transform.root.tag == "Player" && !(Game.daoJumManager.huoJianBagController.getHuoJianBag) && !Game.playerController.IsFalling)
		{
			collided = true;
			Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_Hitted);
		}
	}
	
	public void RecycleElevator()
	{
		hasAppear = false;		//是电梯重生后，副本当前状态返回初始状态
		collided = false;
		// Sample applies the rewound first frame at once, before the object is switched off.
		transform.root.animation[transform.root.animation.clip.name].normalizedTime = 0.0f;
        transform.root.animation.Sample();
		// Each type goes back to its own queue. A type that matches none of the four is neither
		// queued nor switched off.
		if (elevatorType == eElevatorType.ElevatorType_AnimationElevator1)
		{
			Game.infiniteWallManager.elevator1Queue.Enqueue(transform.root.gameObject);
			transform.root.gameObject.SetActiveRecursively(false);
		}
		else if (elevatorType == eElevatorType.ElevatorType_AnimationElevator2)
		{
			Game.infiniteWallManager.elevator2Queue.Enqueue(transform.root.gameObject);
			transform.root.gameObject.SetActiveRecursively(false);
		}
		else if (elevatorType == eElevatorType.ElevatorType_StaticElevator1)
		{
			Game.infiniteWallManager.elevator1StaticQueue.Enqueue(transform.root.gameObject);
			transform.root.gameObject.SetActiveRecursively(false);
		}
		else if (elevatorType == eElevatorType.ElevatorType_StaticElevator2)
		{
			Game.infiniteWallManager.elevator2StaticQueue.Enqueue(transform.root.gameObject);
			transform.root.gameObject.SetActiveRecursively(false);
		}

	}
}
