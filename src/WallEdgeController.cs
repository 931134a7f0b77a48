/*
 * Puts a wall edge back in the pool for its edgeType and deactivates it once the player is 8 or
 * more units above it.
 */
using UnityEngine;

public class WallEdgeController : MonoBehaviour 
{	
	public eWallEdgeType edgeType;

	void Start()
	{	
	}
	
	void Update()
	{	
		if(Game.player == null)
		{
			return;			
		}	
		
		if( Game.player.transform.position.y - transform.position.y >= 8)
		{
			Game.infiniteWallManager.wallEdgeQueueMap[edgeType].Enqueue(this);
			
			gameObject.active = false;			
		}
	}
	
} // CS
