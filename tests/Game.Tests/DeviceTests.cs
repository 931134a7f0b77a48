/*
 * Runs a climb to game over under a faked device type and platform, then checks which outside
 * calls were recorded. The calls checked are Android bridge calls, Social.ReportScore reports,
 * native plug-in calls and local notifications. Host.records collects each call as a kind/value
 * pair, which Calls filters in order. NativeCalls() returns text that keeps growing, so each test
 * saves its length before the run and compares with it or cuts from it afterwards.
 * ClimbFallAndGiveUp climbs, falls and closes the reborn offer, which ends at game over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DeviceTests : TestHost
{
	private static List<string> Calls(string kind)
	{
		// Keeps the recorded order, which the Android test compares against.
		return Host.records.Where(r => r.Key == kind).Select(r => r.Value).ToList();
	}

	private static void ClimbFallAndGiveUp()
	{
		StartClimb();
		Run(2f);
		Fall();
		Game.uiController.Reborn_Close();
		Run(1f);
	}

	// An Android phone has the activity and none of the iOS plug-ins.
	[Fact]
	public void ARunsAdsAndEventsGoToTheDeviceInOrder()
	{
		Host.deviceType = DeviceType.Handheld;
		Host.platform = RuntimePlatform.Android;
		// If the length is unchanged after the run, no native plug-in call was made.
		int native = NativeCalls().Length;
		ClimbFallAndGiveUp();

		string activity = "com.dalvivex.crazyclimber.UnityPlayerNativeActivity.currentActivity.";
		// The activity prefix is stripped so each call reads as a bare method(argument).
		List<string> android = Calls("Android").Select(c => c.Replace(activity, "")).ToList();
		string[] expected = { "hideBannerAd(abc)", "sendLog(start_game)", "showBannerAd(abc)", "hideBannerAd(abc)", "showFullAd(abc)" };
		// Only the last five calls are compared in order, so calls made earlier in startup are not
		// counted against it.
		Assert.Equal(expected, android.Skip(android.Count - expected.Length));
		Assert.Contains("sendLog(start_game)", android);
		Assert.Equal(native, NativeCalls().Length);
	}

	[Fact]
	public void TheScoresAreReportedAtGameOver()
	{
		Host.deviceType = DeviceType.Handheld;
		Host.platform = RuntimePlatform.IPhonePlayer;
		int native = NativeCalls().Length;
		ClimbFallAndGiveUp();
		GameDataManager data = Game.gameDataManager;
		// Substring(native) keeps only the native calls made during this run.
		Assert.Contains("_Flurry_GameOver(" + data.lastPlayCoinsNum + ", ", NativeCalls().Substring(native));
		string board = ConstantData.AppString + ".leaderboard.";
		// The three boards, suffixed 1 to 3, get the score, the coins and the floors, in that
		// order.
		Assert.Equal(new[] { board + "1 " + data.lastPlayScore, board + "2 " + data.lastPlayCoinsNum, board + "3 " + data.lastPlayFloorsNum },
			Calls("Social.ReportScore"));
	}

	[Theory]
	[InlineData(eSYSTEMLANGUAGE.English, 1)]
	[InlineData(eSYSTEMLANGUAGE.Japanese, 0)]
	public void PausingSchedulesTheRemindersOfTheLanguage(eSYSTEMLANGUAGE language, int reminderSwitch)
	{
		Host.deviceType = DeviceType.Handheld;
		Scene.Load();
		Run(3.5f);
		Game.systemLanguage = language;
		MSGSub record = Game.gameDataManager.gameData.wwwRecord;
		// Reminders 2 and 3 are both on or both off, so the expected count is 3 or 0.
		record.LocalNoti_Switch_2 = reminderSwitch;
		record.LocalNoti_Switch_3 = reminderSwitch;
		record.LocalNoti_Day1 = 1;
		record.LocalNoti_Lan2_1 = "Climb";
		record.LocalNoti_Lan3_1 = "Nobore";

		GameObject.Find("Game").SendMessage("OnApplicationPause", true);
		GameObject.Find("Game").SendMessage("OnApplicationPause", true);

		// Each pause takes back the reminders of the one before.
		List<LocalNotification> reminders = NotificationServices.scheduledLocalNotifications;
		// With both on, the English text Climb fires first, at DateTime.Today + 1 day + 19.5
		// hours, which is 19:30 the next day.
		Assert.Equal(3 * reminderSwitch, reminders.Count);
		if (reminderSwitch == 1)
			Assert.Equal(DateTime.Today.AddDays(1).AddHours(19.5) + " Climb", reminders[0].fireDate + " " + reminders[0].alertBody);
	}

	[Fact]
	public void TheDesktopSendsNoneOfThem()
	{
		int native = NativeCalls().Length;
		ClimbFallAndGiveUp();
		// Only Switch_0 is turned on before this pause.
		Game.gameDataManager.gameData.wwwRecord.LocalNoti_Switch_0 = 1;
		GameObject.Find("Game").SendMessage("OnApplicationPause", true);

		Assert.Empty(Calls("Android"));
		Assert.Empty(Calls("Social.ReportScore"));
		Assert.Equal(native, NativeCalls().Length);
		// The reminders are the engine's and are scheduled on any device.
		Assert.Equal(3, Calls("LocalNotification").Count);
	}
}
