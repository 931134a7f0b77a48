/*
 * Posts a run's score, coins and floor count to three leaderboards through Unity's Social API, and
 * skips desktop devices.
 */
using UnityEngine;
using System;

public class Gamecenter_control : UnityEngine.MonoBehaviour {
	static System.Action<bool> someAction;
	static System.Action<bool> someActionCoins;
	static System.Action<bool> someActionFloor;
	
	public static void Report(int score,int coins,int floor){
		if (SystemInfo.deviceType != DeviceType.Desktop) {
			// Each id is ConstantData.AppString plus a numbered suffix. The success flag of each
			// report is not read.
			Social.ReportScore(score, ConstantData.AppString + ".leaderboard.1", delegate(bool success) {
				
			});
			Social.ReportScore(coins, ConstantData.AppString + ".leaderboard.2", delegate(bool success) {
				
			});
			Social.ReportScore(floor, ConstantData.AppString + ".leaderboard.3", delegate(bool success) {
				
			});
		}
	}
	void LoadGameCenter(){
		if (SystemInfo.deviceType != DeviceType.Desktop) {
		}
	}
}
