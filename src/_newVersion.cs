using UnityEngine;

public class _newVersion : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Opens the store page for ConstantData.AppID. NO leaves everything as it is.
	/// </summary>
	void YES() {
		Application.OpenURL("http://itunes.apple.com/app/id" + ConstantData.AppID);
	}
	
	void NO() {
		//none.
	}
	

}
