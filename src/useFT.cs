/*
 * Passes two share requests to internalFT from private handlers.
 */
using UnityEngine;

public class useFT : MonoBehaviour
{	
	void Start ()
	{	
	}
	
	void Update()
	{	
	}
	
	private void Facebook_Show()
	{
		internalFT.Facebook_Show();
	}
	
	private void Twitter_Show()
	{
		internalFT.Twitter_Show();
	}
}
