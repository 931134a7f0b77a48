// What the screen would show, as text: the active objects not on the hidden layer (10), with the
// texts, values and states of their controls, and what OnGUI drew.
using System.Text;
using UnityEngine;

public static class View
{
	/// <summary>
	/// Without a path, only objects that have something to show are listed, starting from every
	/// root, followed by what OnGUI drew. With a path, every shown object under it is listed, even
	/// one with nothing to show.
	/// </summary>
	public static string Show(string path)
	{
		StringBuilder screen = new StringBuilder();
		if (path == null)
		{
			foreach (Transform t in Object.FindObjectsOfType(typeof(Transform)))
				if (t.parent == null)
					Walk(t, t.name, true, screen);
			foreach (string drawn in Host.guiShown)
				screen.AppendLine("OnGUI " + drawn);
		}
		else if (GameObject.Find(path) == null)
			screen.AppendLine("no object " + path);
		else
			Walk(GameObject.Find(path).transform, path, false, screen);
		return screen.ToString();
	}

	static void Walk(Transform t, string path, bool textsOnly, StringBuilder screen)
	{
		// A hidden or inactive object hides its whole subtree, because its children are never
		// walked.
		if (!t.gameObject.active || t.gameObject.layer == 10)
			return;
		string shown = Describe(t.gameObject);
		if (shown != null || !textsOnly)
			screen.AppendLine(shown != null ? path + " = " + shown : path);
		for (int i = 0; i < t.childCount; i++)
			Walk(t.GetChild(i), path + "/" + t.GetChild(i).name, textsOnly, screen);
	}

	static string Describe(GameObject go)
	{
		// The first match wins: a non-empty text, then a progress bar, a slider and a toggle.
		// Values print with two decimals, so a bar at 0.5 shows 0.50.
		SpriteText text = Host.Existing<SpriteText>(go);
		if (text != null && text.Text != "")
			return text.Text;
		UIProgressBar bar = Host.Existing<UIProgressBar>(go);
		if (bar != null)
			return bar.Value.ToString("0.00");
		UISlider slider = Host.Existing<UISlider>(go);
		if (slider != null)
			return slider.Value.ToString("0.00");
		UIStateToggleBtn toggle = Host.Existing<UIStateToggleBtn>(go);
		if (toggle != null)
			return toggle.StateName;
		return null;
	}
}
