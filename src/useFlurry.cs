/*
 * Logs the app launch event from Awake, when this component's object loads.
 */
using UnityEngine;

public class useFlurry : MonoBehaviour
{
	void Awake()
	{		
		internalFlurry.Flurry_Launch_App();
	}
}
