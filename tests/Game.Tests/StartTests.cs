using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests : TestHost
{
	[Fact]
	public void TheLoadingSceneLeadsToTheMainPage()
	{
		List<string> printed = new List<string>();
		Host.output = printed.Add;
		Scene.Load();
		UIProgressBar loadingBar = GameObject.Find("LoadingScene").GetComponent<LoadGameLevel>().progressBar;

		Run(0.05f);
		Assert.True(loadingBar.Value > 0);
		Run(3.5f);

		Assert.Null(GameObject.Find("LoadingScene"));
		Assert.Null(GameObject.Find("LoadingPage"));
		Assert.Equal(eGameState.GameState_ShowMainPage, Game.gameState);
		Transform mainPage = Game.uiController.gameMainPage.transform;
		Assert.Equal(ConstantData.languageList[LanguageIndex.KaiShiYouXi].text[0], mainPage.Find("Start/txt").GetComponent<SpriteText>().Text);
		Assert.Equal(ConstantData.languageList[LanguageIndex.ShangDian].text[0], mainPage.Find("Club/txt").GetComponent<SpriteText>().Text);
		Assert.NotNull(Game.player);
		Assert.NotNull(Game.infiniteWallManager.floorCountData);
		Assert.DoesNotContain(printed, line => line.Contains("Exception"));
	}
}
