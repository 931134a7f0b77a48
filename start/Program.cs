// The start: does the host's part of running the game (see Scene.cs), then runs frames as the
// typed commands ask, one a line:
//   key A|D|W|Escape      the key held for one frame
//   wait SECONDS          the frames of that many seconds of play
//   send OBJECT METHOD [ARG]   a button press or a native callback: METHOD called on OBJECT
//   click CAPTION         the on-screen (OnGUI) button of that caption pressed in the next frame
//   show [PATH]           the active objects below PATH (all texts when no PATH) as the screen shows them
//   quit
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Services.Start();
		Scene.Load();
		string line;
		while (!Host.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			switch (words[0])
			{
			case "key":
				Host.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Host.Step();
				break;
			case "wait":
				// Frames keep to real time, so that replies over the network can arrive.
				Stopwatch clock = Stopwatch.StartNew();
				for (int i = 0; i < Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Host.FrameStep); i++)
				{
					Host.Step();
					int ahead = (int)((i + 1) * Host.FrameStep * 1000 - clock.ElapsedMilliseconds);
					if (ahead > 0)
						Thread.Sleep(ahead);
				}
				break;
			case "send":
				GameObject target = GameObject.Find(words[1]);
				if (target == null)
					Console.WriteLine("no object " + words[1]);
				else
					target.SendMessage(words[2], words.Length > 3 ? words[3] : null, SendMessageOptions.RequireReceiver);
				Host.Step();
				break;
			case "click":
				Host.guiPress = line.Trim().Substring(6);
				Host.Step();
				break;
			case "show":
				Console.Write(View.Show(words.Length > 1 ? line.Trim().Substring(5) : null));
				break;
			case "quit":
				return;
			default:
				Console.WriteLine("commands: key A|D|W|Escape, wait SECONDS, send OBJECT METHOD [ARG], click CAPTION, show [PATH], quit");
				break;
			}
		}
	}
}
