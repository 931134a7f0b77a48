/*
 * Checks the options page, the tutorial and the choice of language on a loaded scene. The volume
 * test sets the slider values and calls the AudioManager setters itself, as a drag would. It then
 * reads the saved settings through a new GameDataManager and the volume of the next button sound.
 * The tutorial test steps time one second at a time until the saved flag clears. The language test
 * sets a device language through Host and reads the texts, the font and the probe line printed at
 * startup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionsTests : TestHost
{
	[Fact]
	public void AVolumeChangeIsSavedAndApplied()
	{
		Scene.Load();
		Run(3.5f);
		Game.uiController.OnPressedOptions();
		Transform options = Game.uiController.gameOptionsPage.transform.Find("OptionsPage");
		// Music volume starts at 0.5 with fresh settings.
		Assert.Equal(0.5f, options.Find("MusicVolume").GetComponent<UISlider>().Value);

		// The player drags the sliders; each calls its setter.
		options.Find("MusicVolume").GetComponent<UISlider>().Value = 0.2f;
		Game.audioManager.SetMusicVolume();
		options.Find("SoundVolume").GetComponent<UISlider>().Value = 0.8f;
		Game.audioManager.SetSoundVolume();

		Assert.Equal(0.2f, Game.audioManager.music.volume);
		SettingsData saved = new GameDataManager().gameData.settingsData;
		Assert.Equal(0.2f, saved.musicVolume);
		Assert.Equal(0.8f, saved.soundVolume);
		Game.uiController.OnPressedGameOptionsPageBackBtn();
		// Pressing back plays the button sound at the saved sound volume of 0.8, read from the
		// last audio record.
		Assert.Equal("AudioManager plays buttonPressed at 0.8", Host.records.Last(r => r.Key == "audio").Value);
	}

	[Fact]
	public void TheTutorialShowsItsFourPagesInOrderAndItsEndIsSaved()
	{
		Scene.Load();
		Run(3.5f);
		_tutorial tutor = Game.uiController.tutor;
		Game.uiController.OnPressedStart();
		List<int> shown = new List<int>();
		// Stops after 120 simulated seconds or as soon as showTutorial turns false. Seconds with
		// no page shown are skipped.
		for (int second = 0; second < 120 && Game.gameDataManager.gameData.settingsData.showTutorial; second++)
		{
			Run(1f);
			if (!tutor.isShowPage)
				continue;
			// The page number is the 1-based index of the page that is active.
			shown.Add(System.Array.FindIndex(tutor.pages, p => p.active) + 1);
			// The button answers once its three-second count has run out.
			Run(3.1f);
			Assert.Equal(ConstantData.languageList[42].text[0], tutor.bts[shown.Last() - 1].transform.GetChild(0).GetComponent<SpriteText>().Text);
			tutor.PressBt();
			Run(0.5f);
		}

		Assert.Equal(new[] { 1, 2, 3, 4 }, shown);
		Assert.Equal(eGameState.GameState_CountDownTimer, Game.gameState);
		Assert.False(new GameDataManager().gameData.settingsData.showTutorial);
	}

	// The device's language picks the column; one the data does not hold keeps Chinese.
	[Theory]
	[InlineData(SystemLanguage.Chinese, eSYSTEMLANGUAGE.Chinese, "开始游戏", "www.baidu.com")]
	[InlineData(SystemLanguage.English, eSYSTEMLANGUAGE.English, "Start", "www.google.com")]
	[InlineData(SystemLanguage.Japanese, eSYSTEMLANGUAGE.Japanese, "スタート", "www.google.com")]
	[InlineData(SystemLanguage.French, eSYSTEMLANGUAGE.Chinese, "开始游戏", "www.baidu.com")]
	public void EachLanguageColumnGivesTheTextsAndFont(SystemLanguage device, eSYSTEMLANGUAGE language, string start, string probe)
	{
		List<string> printed = new List<string>();
		// Startup output is collected so the probe line can be found.
		Host.output = printed.Add;
		Host.systemLanguage = device;
		Scene.Load();
		Run(3.5f);

		Assert.Equal(language, Game.systemLanguage);
		// Chinese, and French falling back to Chinese, probe one host; English and Japanese probe
		// the other.
		Assert.Contains("no inet for http://" + probe + "/", printed);
		Assert.Equal(start, Game.language_Setter.GetLanguageText(LanguageIndex.KaiShiYouXi));
		SpriteText startText = Game.uiController.gameMainPage.transform.Find("Start/txt").GetComponent<SpriteText>();
		Assert.Equal(start, startText.Text);
		// The font must be the same object as fonts at the language's index.
		Assert.Same(Game.language_Setter.fonts[(int)language], startText.font);
	}
}
