/*
 * Each frame, moves this object onto the player's Bip01 bone, truncating z toward zero, so -2.7
 * becomes -2.
 */
using UnityEngine;

public class newCitiePos : MonoBehaviour {
	 

	// Update is called once per frame
	void Update () {
		if(Game.player!=null)
		{
			Vector3 tmpWallPos = Game.player.transform.FindChild("Bip01").position;
		
			float tmpDepth = (int)tmpWallPos.z;
		
			gameObject.transform.position = new Vector3(tmpWallPos.x,tmpWallPos.y,tmpDepth);
		}
		
	}
}
