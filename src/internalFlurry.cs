/*
 * Sends analytics events for app launch, game over, reborn and each in-app purchase outcome to
 * native iOS functions. Each public method passes its arguments on unchanged behind an
 * iPhone-player check. Calls on any other platform are dropped silently, so callers need no guard.
 */
using UnityEngine;
using System.Runtime.InteropServices;


public static class internalFlurry
{

	[DllImport("__Internal", EntryPoint = "_Flurry_Launch_App")]
	static extern void _Flurry_Launch_App(int x);
	[DllImport("__Internal", EntryPoint = "_Flurry_GameOver")]
	static extern void _Flurry_GameOver(int coin, float timeLength, int id, int rebornTimes, string floorNumRangeText, int floorTableID);
	[DllImport("__Internal", EntryPoint = "_Flurry_Reborn")]
	static extern void _Flurry_Reborn(int id, string floorNumRangeText, int floorTableID);
	
	[DllImport("__Internal", EntryPoint = "_Flurry_IAP_SucceedeNoServer")]
	static extern void _Flurry_IAP_SucceedeNoServer( string title, string content);
	[DllImport("__Internal", EntryPoint = "_Flurry_IAP_Try")]
	static extern void _Flurry_IAP_Try( string title, string content);
	[DllImport("__Internal", EntryPoint = "_Flurry_IAP_Succeeded")]
	static extern void _Flurry_IAP_Succeeded( string title, string content);
	[DllImport("__Internal", EntryPoint = "_Flurry_IAP_Fail")]
	static extern void _Flurry_IAP_Fail( string title, string content);	
	
	public static void Flurry_Launch_App()
	{	
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Launch time is sent as minutes since local midnight. At 14:35 it is 14*60+35 = 875,
			// so values run from 0 to 1439.
			int launchTime = System.DateTime.Now.Hour*60 + System.DateTime.Now.Minute;
			_Flurry_Launch_App(launchTime);
		}
	}

	public static void Flurry_GameOver(int coin, float timeLength, int id, int rebornTimes, string floorNumRangeText, int floorTableID)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_Flurry_GameOver(coin, timeLength, id, rebornTimes, floorNumRangeText, floorTableID);
		}
	}

	/// <summary>
	/// Reborn reports the id and the floor range without coin or time data, unlike the game-over
	/// event.
	/// </summary>
	public static void Flurry_Reborn(int id, string floorNumRangeText, int floorTableID)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_Flurry_Reborn(id, floorNumRangeText, floorTableID);
		}
	}
	
	/// <summary>
	/// Each IAP event has the same shape: a title string and a content string, both passed on as
	/// they are.
	/// </summary>
	public static void Flurry_IAP_SucceedeNoServer(string par_title, string par_content)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_Flurry_IAP_SucceedeNoServer(par_title, par_content);
		}
	}
	
	/// <summary>
	/// Try, Succeeded, SucceedeNoServer and Fail are separate native entry points, so each outcome
	/// is logged as its own event.
	/// </summary>
	public static void Flurry_IAP_Try(string par_title, string par_content)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_Flurry_IAP_Try(par_title, par_content);
		}
	}
	
	public static void Flurry_IAP_Succeeded(string par_title, string par_content)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_Flurry_IAP_Succeeded(par_title, par_content);
		}
	}
	
	public static void Flurry_IAP_Fail(string par_title, string par_content)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_Flurry_IAP_Fail(par_title, par_content);
		}
	}
}
