using System.IO;
using Xunit;

public class SaveTests : TestHost
{
	[Fact]
	public void ASettingChangedAndSavedIsReadBackByANewManager()
	{
		GameDataManager first = new GameDataManager();
		Assert.True(first.hasGameDataFile());
		Assert.True(first.gameData.settingsData.showTutorial);

		first.SetShowTutorial(false);

		GameDataManager second = new GameDataManager();
		Assert.False(second.gameData.settingsData.showTutorial);
	}

	[Fact]
	public void TheFirstRunSeedsTheSettingsRecordFromTheDefaultTextAndSavesIt()
	{
		WriteEncoded("TxtData/DefaultWWWText", "{\"data\":{\"msgCenter_Title\":\"News\",\"bonusCoins_Num\":250}}");

		GameDataManager first = new GameDataManager();
		Assert.Equal("News", first.gameData.wwwRecord.msgCenter_Title);

		File.Delete(Path.Combine(resourcesDir, "TxtData/DefaultWWWText.txt"));
		GameDataManager second = new GameDataManager();
		Assert.Equal("News", second.gameData.wwwRecord.msgCenter_Title);
		Assert.Equal(250, second.gameData.wwwRecord.bonusCoins_Num);
	}
}
