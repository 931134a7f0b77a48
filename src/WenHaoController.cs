using UnityEngine;

public class WenHaoController : MonoBehaviour 
{	
	public int taskType;

	void Start()
	{		
	}
	
	void Update()
	{	
		// Spins at 180 degrees per second, half a turn each second.
		transform.Rotate(new Vector3(0,180.0f * Time.deltaTime,0));	
	}
	
	void OnTriggerEnter( Collider other )
	{
		// A falling player can't collect the marker.
		if(  Game.playerController.IsFalling )
		{
			return;
		}
		
		// Only colliders whose root is tagged Player remove the marker.
		if( other.transform.root != null && other.transform.root.tag == "Player" ) 
		{	
			Destroy(this.gameObject);
		}
	}
	
} // CS
