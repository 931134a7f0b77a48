/*
 * Loads the start scene and checks that the loading page fills its bar, then gives way to the main
 * page with its texts, player and floor data. It also checks that the layout scales to screens
 * other than 640x960. Printed output is gathered into a list so that any printed exception fails a
 * test.
 */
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

		// 0.05 seconds is enough for the bar to move, and 3.5 more end the loading.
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

	// The layout is made for 640x960: a wider screen widens the backgrounds and bars and moves the
	// corner buttons out, one within 15% widens the pages and narrows the fixed-ratio buttons, a
	// narrower one shrinks the pages and gives the backgrounds their height back; the main page
	// goes where the ratio puts it.
	[Theory]
	[InlineData(960, 960)]
	[InlineData(768, 1024)]
	[InlineData(640, 1136)]
	public void TheLayoutFitsAScreenOfAnotherShape(int width, int height)
	{
		List<string> printed = new List<string>();
		Host.output = printed.Add;
		Host.screenWidth = width;
		Host.screenHeight = height;
		Scene.Load();
		// These are taken before running because the loading page is gone after 3.5 seconds, yet
		// its scaled objects are still checked.
		Transform loading = GameObject.Find("LoadingPage").transform, loadingBackGround = loading.Find("BackGround"), logo = loading.Find("Logo");
		Run(3.5f);
		Host.screenWidth = 640;
		Host.screenHeight = 960;

		Assert.DoesNotContain(printed, line => line.Contains("Exception"));
		Assert.Contains("[audio] music plays clip at 1", printed);
		// This is the width ratio against a 640x960 shape of the same height: 960x960 gives 1.5
		// (wide branch), 768x1024 gives 1.125 (within 15%), and 640x1136 gives about 0.845
		// (narrower).
		float ratio = width / (height * 640f / 960f);
		UIControler ui = Game.uiController;
		Transform gui = GameObject.Find("GUI").transform, pause = ui.pauseButton.transform;
		// The Start button's x scales with the ratio in every branch, e.g. 157 × 1.5 = 235.5.
		Assert.Equal(157 * ratio, ui.gameMainPage.transform.Find("Start").position.x, 2);
		if (ratio > 1.15f)
		{
			Assert.Equal(new Vector3(ratio, 1, 1), ui.backGround.transform.localScale);
			Assert.Equal(new Vector3(ratio, 1, 1), loadingBackGround.localScale);
			Assert.Equal(ratio, ui.taskPage.transform.localScale.x, 3);
			Assert.Equal(260 * ratio, pause.localPosition.x, 2);
		}
		else if (ratio > 1f)
		{
			Assert.Equal(new Vector3(ratio, 1, 1), gui.localScale);
			Assert.Equal(new Vector3(ratio, 1, 1), loading.localScale);
			// Fixed-ratio buttons shrink by the ratio, e.g. the logo from 300 to about 266.7 at
			// 1.125.
			Assert.Equal(300 / ratio, logo.GetComponent<UIButton>().width, 2);
			Assert.Equal(120 / ratio, ui.btnGameCenter.GetComponent<UIButton>().width, 2);
			Assert.Equal(80 / ratio, pause.GetComponent<UIButton>().width, 2);
		}
		else
		{
			Assert.Equal(new Vector3(ratio, ratio, 1), gui.localScale);
			Assert.Equal(new Vector3(ratio, ratio, 1), loading.localScale);
			// Backgrounds get their height back by 1/ratio, about 1.183 at a ratio of 0.845.
			Assert.Equal(1 / ratio, ui.backGround.transform.localScale.y, 3);
			Assert.Equal(1 / ratio, loadingBackGround.localScale.y, 3);
			Assert.Equal(420 / ratio, pause.localPosition.y, 2);
		}
	}
}
