/*
 * Checks that GameDataManager reloads what it saved: each new manager reads the save that the one
 * before it left in the test's data folder.
 */
using System.IO;
using Xunit;

public class SaveTests : TestHost
{
	[Fact]
	public void ASettingChangedAndSavedIsReadBackByANewManager()
	{
		GameDataManager first = new GameDataManager();
		Assert.True(first.gameData.settingsData.showTutorial);

		// SetShowTutorial writes the save itself, so no Save call follows.
		first.SetShowTutorial(false);

		GameDataManager second = new GameDataManager();
		Assert.False(second.gameData.settingsData.showTutorial);
	}

	[Fact]
	public void TheFirstRunTakesTheSettingsRecordFromTheDefaultTextAndWritesASave()
	{
		GameDataManager first = new GameDataManager();

		Assert.True(first.hasGameDataFile());
		// On a first run the values come from the default text.
		Assert.Equal("Welcome", first.gameData.wwwRecord.msgCenter_Title);
		Assert.Equal(200, first.gameData.wwwRecord.bonusCoins_Num);
		// The save is stored encrypted, not as plain XML.
		Assert.DoesNotContain("Welcome", File.ReadAllText(Path.Combine(dataDir, "gameData.dat")));

		// Later runs read the record back from the save.
		first.gameData.wwwRecord.bonusCoins_Num = 300;
		// A field changed directly is only kept after Save.
		first.Save();
		GameDataManager second = new GameDataManager();
		Assert.Equal("Welcome", second.gameData.wwwRecord.msgCenter_Title);
		Assert.Equal(300, second.gameData.wwwRecord.bonusCoins_Num);
	}
}
