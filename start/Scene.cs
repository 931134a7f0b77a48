// The host's part that a Unity scene file would hold: the scenes' root objects with their
// components, tags and the values only a scene could tell (array lengths, text ids), in the
// table form of UnityEngine.Host.Template, and the wiring of fields that name the game's own
// scripts to the scene object that carries that script.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Name under which Load registers the game scene with Host, so that a level load by this name
	/// builds gameScene.
	/// </summary>
	public const string GameLevel = "CrazyClimber";

	/// <summary>
	/// Each inner array is one root object. Its first entry names the root and, after tabs, what
	/// the root carries. Each later entry starts with the root's name and a colon, then the path of
	/// a child below it and what that child carries. Values in parentheses set fields of the
	/// component before them.
	/// </summary>
	static readonly string[][] loadingScene =
	{
		new[] { "LoadingScene\tLoadGameLevel" },
		new[] { "LoadingPage", "LoadingPage:BackGround\t#FullfillObj", "LoadingPage:Logo\tUIButton(width=300)\t#FixedXYRate" },
	};

	// Game first, as the scene's script order has it.
	static readonly string[][] gameScene =
	{
		new[] { "Game\tGame" },
		new[] { "UIManager\tUIManager" },
		new[] { "Lang_Setter\tLanguage_Setter(fonts=[5];fontSizes=1,1,1,1,1)" },
		new[] { "UIController\t#UIController\tUIControler(bonus_Old=[11];bonus_New=[11];bonusNows=[6];bonusNows_club=[6];warningWindow_restartTxt=[1];warningWindow_quitTxt=[1];notActiveList=[0];txt_rebornTime=rebornPage/RebornTime;txt_rebornTime2=rebornPage/RebornTime2;gameChengJiuPage=gameChengJiuAndChengJiPage/GameChengJiuPage;storeNumText=gameMainPage/Club/Num,gameOverPage/ShangDianButton/Num;txt_hats=hatPage/hats/Mover/c0/txt,hatPage/hats/Mover/c1/txt,hatPage/hats/Mover/c2/txt,hatPage/hats/Mover/c3/txt,hatPage/hats/Mover/c4/txt,hatPage/hats/Mover/c5/txt)\tTextList",
			"UIController:gameMainPage/Start/txt\tSpriteText\tLanguage_StyleAttach(text_ID=6)",
			"UIController:gameMainPage/Club/txt\tSpriteText\tLanguage_StyleAttach(text_ID=7)",
			"UIController:gameOptionsPage/OptionsPage/Title\tSpriteText\tLanguage_StyleAttach(text_ID=0)",
			"UIController:gameOptionsPage/OptionsPage/MusicText\tSpriteText\tLanguage_StyleAttach(text_ID=1)",
			"UIController:gameOptionsPage/OptionsPage/SoundText\tSpriteText\tLanguage_StyleAttach(text_ID=2)",
			"UIController:gameOptionsPage/OptionsPage/TutorialText\tSpriteText\tLanguage_StyleAttach(text_ID=3)",
			"UIController:coinNumBtn/Text\tSpriteText",
			"UIController:backGround\t#FullfillObj",
			"UIController:taskPage\t#Strech",
			"UIController:btnGameCenter\tUIButton(width=120)\t#FixedXYRate",
			"UIController:pauseButton\tTransform(local=260,420,0)\tUIButton(width=80)\t#Pos4NoMove",
			"UIController:IAPConfirmWindow\t!",
			"UIController:jieZuXianDengBtn\tFlashController(flashTime=5)",
			"UIController:pingBuQingYunBtn\tFlashController(flashTime=5)",
			"UIController:IAPConfirmWindowFail\t!",
			"UIController:gameClubPage/GameClubScrollList/Mover/DaJinBiItem/Text\tSpriteText\tLanguage_StyleAttach(text_IDs=43)",
			"UIController:gameClubPage/GameClubScrollList/Mover/CiTieItem/Text\tSpriteText\tLanguage_StyleAttach(text_IDs=44,45)",
			"UIController:gameClubPage/GameClubScrollList/Mover/MaoZiItem/Text\tSpriteText\tLanguage_StyleAttach(text_IDs=46,45)",
			"UIController:gameClubPage/GameClubScrollList/Mover/HuoJianBeiBaoItem/Text\tSpriteText\tLanguage_StyleAttach(text_IDs=47,48)",
			"UIController:gameClubPage/GameClubScrollList/Mover/TouKuiDingZhiItem/CoinsNum/control_text\tSpriteText(text=10000)",
			"UIController:gameClubPage/GameClubScrollList/Mover/JueSeYiZuItem/CoinsNum/control_text\tSpriteText(text=35000)" },
		new[] { "AudioManager\t#AudioManager\tAudioSource(playOnAwake=false)\tAudioManager", "AudioManager:jet\tAudioSource(playOnAwake=false)" },
		new[] { "www\tWWW_Communication" },
		new[] { "Main Camera\t#MainCamera\tCamera\tCameraSmoothFollow" },
		new[] { "GUI" },
		new[] { "LoadingPage\tLoad2" },
		new[] { "AboutUsPage" },
		new[] { "GameWarningWindow" },
		new[] { "Input\tInputProcessor" },
		new[] { "StoreKit\tuseStoreKit" },
		new[] { "AMW\tuseAMW(moreGameBts=[1])" },
		new[] { "Flurry\tuseFlurry" },
		new[] { "FT\tuseFT" },
		new[] { "NewVersion\t_newVersion" },
		new[] { "Tutorial\t_tutorial" },
		new[] { "SkillManager\tSkillManager" },
		new[] { "EnergyBar\tUIProgressBar\tPlayer" },
	};

	/// <summary>
	/// Called by Program once at start-up, before the first command runs any frame.
	/// </summary>
	public static void Load()
	{
		System.Type game = typeof(Game);
		// The lambda defers the building, so the game scene's objects exist only once that level
		// is loaded, and each load builds a fresh set from the same table.
		Host.RegisterLevel(GameLevel, () => Build(gameScene));
		// The loading scene is the first scene and is built at once.
		Build(loadingScene);
	}

	// As Unity loads a scene: all its objects, wired, before any of them wakes.
	static void Build(string[][] roots)
	{
		// Wiring sits inside the action too, so it is also finished before any object of the scene
		// wakes.
		Host.BuildScene(() =>
		{
			List<GameObject> made = new List<GameObject>();
			// Instantiating copies each template, and the copies are what made keeps and later
			// wires.
			foreach (string[] lines in roots)
				made.Add((GameObject)Object.Instantiate(Host.Template(new List<string>(lines))));
			// Wiring waits until every root exists, so a field on an early root such as Game can
			// still be given a script that a later root carries.
			foreach (GameObject root in made)
				foreach (Component c in root.GetComponentsInChildren<Component>())
					Wire(c);
		});
	}

	/// <summary>
	/// Acts as a reference dragged in the editor would. Each empty public field typed as a game
	/// script is given an object of that type found in the loaded scene.
	/// </summary>
	static void Wire(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// MonoBehaviour types from Host's own assembly are not looked up; only types from
			// other assemblies are.
			bool ownScript = typeof(MonoBehaviour).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly != typeof(Host).Assembly;
			// A field that already holds an object keeps it.
			if (ownScript && (Object)f.GetValue(c) == null)
			{
				// With several objects of the type, the first one FindObjectsOfType returns wins;
				// with none, the field stays null.
				Object[] found = Object.FindObjectsOfType(f.FieldType);
				if (found.Length > 0)
					f.SetValue(c, found[0]);
			}
		}
	}
}
