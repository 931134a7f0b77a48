using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Points the engine stand-in at a fresh folder for the save data and one for the resources.
public abstract class TestHost : IDisposable
{
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected readonly string resourcesDir;

	protected TestHost()
	{
		resourcesDir = Path.Combine(dataDir, "Resources");
		Directory.CreateDirectory(resourcesDir);
		Host.dataPath = dataDir;
		Host.resourcesPath = resourcesDir;
		Host.platform = RuntimePlatform.LinuxPlayer;
	}

	// A data file in the encoding that XmlSaver.Decrypt reads.
	protected void WriteEncoded(string path, string plain)
	{
		string file = Path.Combine(resourcesDir, path + ".txt");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, Convert.ToBase64String(Encoding.UTF8.GetBytes(plain)));
	}

	public void Dispose()
	{
		Directory.Delete(dataDir, true);
	}
}
