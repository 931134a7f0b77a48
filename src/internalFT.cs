/*
 * Sends social-share and language requests to native iOS functions, and each share carries the
 * floor count of the last play. On other platforms every method does nothing.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class internalFT : MonoBehaviour
{
	[DllImport("__Internal", EntryPoint = "_Facebook_Show")]
	static extern void _Facebook_Show(int num);
	[DllImport("__Internal", EntryPoint = "_Twitter_Show")]
	static extern void _Twitter_Show(int num);
	[DllImport("__Internal", EntryPoint = "_SetLanguage")]
	static extern void _SetLanguage();
	
	public static void Facebook_Show()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer){
			// The floor count is read from gameDataManager at the moment of the call.
			_Facebook_Show(Game.gameDataManager.lastPlayFloorsNum);
		}
	}
	
	public static void Twitter_Show()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer){
			_Twitter_Show(Game.gameDataManager.lastPlayFloorsNum);
		}
	}

	public static void SetLanguage()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer){
			_SetLanguage();
		}
	}
}
