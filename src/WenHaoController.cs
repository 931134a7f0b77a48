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
		
		// Only colliders whose root is tagged Player take the marker, which sets a task: the
		// yellow marker (0) pays coins, the grey one score.
		if( other.transform.root != null && other.transform.root.tag == "Player" ) 
		{	
			Game.uiController.SetTaskData(taskType == 0);
			Destroy(this.gameObject);
		}
	}
	
} // CS
