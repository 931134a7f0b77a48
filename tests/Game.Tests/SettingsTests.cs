/*
 * Checks how the game fetches its settings record from a local server, keeps it in the save and
 * acts on it: bonus coins, new-version notices, the billboard switch and the message center.
 * ServeRecord rewrites the shipped record and points the game's host name at the server. Refetch
 * asks again and waits for msgCenter_Content to change, so each record served within one test
 * carries new content.
 */
using System.IO;
using System.Text.Json.Nodes;
using Servers;
using UnityEngine;
using Xunit;

public class SettingsTests : TestHost
{
	private SettingsServer server;
	private string recordFile;

	// The settings server answering with the shipped record, changed as given.
	private void ServeRecord(params (string field, JsonNode value)[] changes)
	{
		JsonNode record = JsonNode.Parse(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Servers", "SettingsRecord.json")));
		foreach ((string field, JsonNode value) in changes)
			record["data"][field] = value;
		recordFile = Path.Combine(dataDir, "record.json");
		File.WriteAllText(recordFile, record.ToJsonString());
		// One server per test. Later calls only rewrite the file it serves.
		if (server == null)
			server = new SettingsServer(recordFile);
		// The game reaches this server only through the mapped host name. Tests that map nothing
		// get a failed fetch.
		Host.hosts["stat.studio.example"] = server.Address;
	}

	private static MSGSub Record { get { return Game.gameDataManager.gameData.wwwRecord; } }

	private static void Refetch()
	{
		string before = Game.gameDataManager.gameData.wwwRecord.msgCenter_Content;
		Game.www_Communication.WWW_INIT();
		// The wait runs out after 2 real seconds if the content never changes, so a refetch whose
		// record keeps the old content goes unseen.
		RunUntil(() => Game.gameDataManager.gameData.wwwRecord.msgCenter_Content != before, 2f);
	}

	[Fact]
	public void TheFetchedRecordReplacesTheSavedOneAndIsSaved()
	{
		ServeRecord(("msgCenter_Title", "Fresh"));
		Scene.Load();
		Assert.True(RunUntil(() => Record.msgCenter_Title == "Fresh"));
		Assert.True(RunUntil(() => Game.gameDataManager.hasInternetConnection));
		Assert.Equal("Fresh", new GameDataManager().gameData.wwwRecord.msgCenter_Title);
		server.Dispose();
	}

	[Fact]
	public void AFailedFetchKeepsTheSavedRecord()
	{
		Scene.Load();
		Run(3.5f);
		// With no server mapped, the connection flag stays false, and the saved record and the
		// coin button on layer 10 remain.
		Assert.False(RunUntil(() => Game.gameDataManager.hasInternetConnection, 0.5f));
		Assert.Equal("Welcome", Record.msgCenter_Title);
		Assert.Equal(10, Game.uiController.gameMainPage.transform.Find("GetCoin").gameObject.layer);
	}

	[Fact]
	public void BonusCoinsAreOfferedInTheLanguagesSwitchedOnAndPaidOnce()
	{
		ServeRecord(("bonusCoins_Switch_0", 1), ("bonusCoins_Switch_2", 0), ("bonusCoins_Num", 300), ("msgCenter_Content", "a"));
		Scene.Load();
		Run(3.5f);
		Assert.True(RunUntil(() => Record.bonusCoins_Num == 300));
		UIControler ui = Game.uiController;
		Transform getCoin = ui.gameMainPage.transform.Find("GetCoin");
		// With switch 0 on and switch 2 off, the test host's Chinese language gets the offer: the
		// button is on layer 8 and shows 300.
		Assert.Equal(8, getCoin.gameObject.layer);
		Assert.Equal("300", getCoin.Find("TotalCoins").GetComponent<UIButton>().Text);

		Game.systemLanguage = eSYSTEMLANGUAGE.English;
		ServeRecord(("bonusCoins_Switch_0", 1), ("bonusCoins_Switch_2", 0), ("bonusCoins_Num", 300), ("msgCenter_Content", "b"));
		Refetch();
		// In English the offer goes back to layer 10.
		Assert.Equal(10, getCoin.gameObject.layer);

		Game.systemLanguage = eSYSTEMLANGUAGE.Chinese;
		ServeRecord(("bonusCoins_Switch_0", 1), ("bonusCoins_Switch_2", 0), ("bonusCoins_Num", 300), ("msgCenter_Content", "c"));
		Refetch();
		ui.OnPressedMainPageMoney();
		// Pressing twice still pays 300 only once. The button is then removed, and
		// hasGotMainPageMoney is saved.
		ui.OnPressedMainPageMoney();
		Run(1f);
		Assert.Equal(300, Game.gameDataManager.gameData.scatteredData.currentTotalCoins);
		Assert.Null(ui.gameMainPage.transform.Find("GetCoin"));
		Assert.True(new GameDataManager().gameData.wwwData.hasGotMainPageMoney);
	}

	// The notice goes through the iOS plug-in, which an Android phone does not have.
	[Theory]
	[InlineData(1.06, RuntimePlatform.IPhonePlayer, true)]
	[InlineData(1.05, RuntimePlatform.IPhonePlayer, false)]
	[InlineData(1.06, RuntimePlatform.Android, false)]
	public void ANewVersionIsAnnouncedOnlyWhenItIsNewer(double latest, RuntimePlatform platform, bool announced)
	{
		Host.deviceType = DeviceType.Handheld;
		Host.platform = platform;
		ServeRecord(("newVer_Switch_0", 1), ("newVer_latestVer", latest), ("msgCenter_Content", "v" + latest),
			("newVer_Lan0_0", "Out now"), ("newVer_Lan0_1", "New"));
		Scene.Load();
		Run(3.5f);
		// Only native calls made after the refetch count, so calls made during loading are
		// skipped.
		int seen = NativeCalls().Length;
		Refetch();
		// 1.06 is announced on iPhone and 1.05 is not. Android gets no notice even for 1.06.
		Assert.Equal(announced, NativeCalls().Substring(seen).Contains("_NewVersion(\"New\", \"Out now\")"));
	}

	// The billboard follows the iOS switch of the device's language on the iOS builds, and the
	// Android switch on the others.
	[Theory]
	[InlineData("IOS_APP_ID_1", true)]
	[InlineData("YOUR_APP_ID", false)]
	public void TheBillboardFollowsTheSwitchOfItsPlatform(string appID, bool shown)
	{
		Scene.Load();
		Run(3.5f);
		Game.systemLanguage = eSYSTEMLANGUAGE.English;
		Record.billboard_ios_Lan2_Switch = 1;
		Record.android_billboard_Switch = 0;
		ConstantData.AppID = appID;
		bool billboard = Game.Switch_Billboard();
		// AppID is put back before the assert, so a failure does not leave it set for later tests.
		ConstantData.AppID = "YOUR_APP_ID";
		Assert.Equal(shown, billboard);
	}

	[Fact]
	public void ANewMessageIsKeptShownAndMarkedRead()
	{
		ServeRecord(("msgCenter_Title", "Hello"), ("msgCenter_Content", "Read me"));
		Scene.Load();
		Assert.True(RunUntil(() => Record.msgCenter_Title == "Hello"));
		GameDataManager data = Game.gameDataManager;
		Assert.True(data.HaveNewMessage());

		// The main page's intro ends by keeping the new message.
		Game.uiController.MoveGameMainPageComplete();
		// Finishing the main page's intro clears the new flag without marking the message pressed.
		Assert.False(data.HaveNewMessage());
		Assert.False(data.MessagePressed());

		Game.uiController.ShowMessageCenterWindow();
		Assert.Equal("Read me", Game.uiController.messageCenterWindow.transform.Find("Text").GetComponent<SpriteText>().Text);
		// Opening the window marks the message pressed in the save, as a fresh manager shows.
		Assert.True(new GameDataManager().MessagePressed());
		Game.uiController.CloseMessageCenterWindow();
		Assert.False(Game.uiController.messageCenterWindow.active);
	}
}
