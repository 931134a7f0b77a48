using UnityEngine;

/// <summary>
/// Holds three shop strings each for magnet and rocket. They are set on the component, since both
/// fields are public.
/// </summary>
public class TextList : MonoBehaviour
{
	public string[] store_citie = new string[3];
	public string[] store_rocket  = new string[3];
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
