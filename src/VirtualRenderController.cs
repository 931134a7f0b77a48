/*
 * Plays the root object's animation once, on the first frame this object is less than 14 units
 * above the player.
 */
using UnityEngine;

public class VirtualRenderController : MonoBehaviour 
{	
	private bool hasAppear = false;

	void Start()
	{
		
	}
	
	void Update()
	{
			if(hasAppear == false)
			{
				if(transform.position.y - Game.player.transform.position.y < 14)
			{
				hasAppear = true;
				this.transform.root.animation.Play();			
			}
	}
	}
} // CS
