using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh engine stand-in for each test: no scene, the save data in a new folder, and the game's
// own data files (or, for a test that writes its own, an empty resources folder).
public abstract class TestHost : IDisposable
{
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected readonly string resourcesDir;

	protected TestHost() : this(false) { }

	protected TestHost(bool ownResources)
	{
		resourcesDir = ownResources ? Path.Combine(dataDir, "Resources") : Path.Combine(AppContext.BaseDirectory, "Resources");
		Directory.CreateDirectory(Path.Combine(dataDir, "Resources"));
		Host.Reset();
		Host.dataPath = dataDir;
		Host.resourcesPath = resourcesDir;
		Host.platform = RuntimePlatform.LinuxPlayer;
		Host.deviceType = DeviceType.Desktop;
		Host.hosts.Clear();
		Game.systemLanguage = eSYSTEMLANGUAGE.Chinese;
		Host.systemLanguage = SystemLanguage.Chinese;
		Host.output = text => { };
		ConstantData.achieveNameAndCallbackFuncList.Clear();
		ConstantData.languageList.Clear();
		ConstantData.RebornCalFloor.Clear();
		ConstantData.RebornCalFac.Clear();
		ConstantData.shopShuoMingTextList.Clear();
	}

	// A data file in the encoding that XmlSaver.Decrypt reads, as the settings server writes it.
	protected void WriteEncoded(string path, string plain)
	{
		string file = Path.Combine(resourcesDir, path + ".txt");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, Servers.SettingsCipher.Encrypt(plain));
	}

	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern IntPtr _StandInCalls();

	// What the iOS plug-ins' stand-in has been called with so far, a call a line.
	protected static string NativeCalls()
	{
		return System.Runtime.InteropServices.Marshal.PtrToStringUTF8(_StandInCalls());
	}

	// Frames until the condition holds, at most some real seconds, for replies over the network.
	protected static bool RunUntil(Func<bool> condition, float realSeconds = 5f)
	{
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		while (!condition())
		{
			if (clock.Elapsed.TotalSeconds > realSeconds)
				return false;
			Host.Step();
			System.Threading.Thread.Sleep(2);
		}
		return true;
	}

	protected static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Host.FrameStep); i++)
			Host.Step();
	}

	// The start's scenes brought to the main page, the tutorial switched off, and a climb started
	// and counted down to play; the seed picks the wall's sections.
	protected static void StartClimb(int seed = 7)
	{
		UnityEngine.Random.seed = seed;
		Scene.Load();
		Run(3.5f);
		Game.gameDataManager.SetShowTutorial(false);
		Game.uiController.OnPressedStart();
		Run(3.1f);
	}

	// The wall at the climber's spot, which the next step stands on.
	protected static Wall WallAhead()
	{
		RaycastHit hit;
		Physics.Raycast(Game.player.transform.position + new Vector3(0, 0, -10), Vector3.forward, out hit, 20f);
		return hit.collider.transform.root.GetComponent<Wall>();
	}

	// One room of the section being generated, from its cell as the floor data writes it.
	protected static void GenerateOneRoom(int room, string cell)
	{
		typeof(InfiniteWallManager).GetMethod("GenerateOneRoom", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.Invoke(Game.infiniteWallManager, new object[] { room, cell });
	}

	// The wall at the climber's spot turns to brick, so the next step fails and the climber falls.
	protected static void Fall()
	{
		WallAhead().wallType = eWallType.WallType_ZhuanLouZhuanQiang;
		Run(3f);
	}

	public void Dispose()
	{
		Host.Reset();
		Directory.Delete(dataDir, true);
	}
}
