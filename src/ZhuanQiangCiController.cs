/*
 * Deactivates this object and queues it for reuse once the player is 7 or more units above it.
 */
using UnityEngine;

public class ZhuanQiangCiController : MonoBehaviour 
{
	void Start()
	{
		
	}
	
	void Update()
	{
		if( Game.player.transform.position.y - transform.position.y >= 7)
		{
			gameObject.active = false;	
			Game.infiniteWallManager.qiangMianCiQueue.Enqueue(this.gameObject);
		}
	}
} // CS
