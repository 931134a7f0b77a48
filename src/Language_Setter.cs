using UnityEngine;

/// <summary>
/// Gives texts the words, the font and the character size of the current language
/// (Game.systemLanguage); fonts and fontSizes hold one entry per language.
/// </summary>
public class Language_Setter : MonoBehaviour {

	public TextAsset[] fonts;
	public float[] fontSizes;

	// The game's language is the device's where the data holds its column; any other keeps the first.
	void Awake()
	{
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Chinese: Game.systemLanguage = eSYSTEMLANGUAGE.Chinese; break;
			case SystemLanguage.English: Game.systemLanguage = eSYSTEMLANGUAGE.English; break;
			case SystemLanguage.Japanese: Game.systemLanguage = eSYSTEMLANGUAGE.Japanese; break;
		}
	}

	// Every text of the scene that carries a Language_StyleAttach gets the font and size of the
	// language, and the words of its text id when it has one.
	void Start()
	{
		foreach (Language_StyleAttach style in FindObjectsOfType(typeof(Language_StyleAttach)))
		{
			SpriteText text = style.GetComponent<SpriteText>();
			if (style.text_ID >= 0)
			{
				text.Text = GetLanguageText(style.text_ID);
			}
			SetFont(text);
			SetFontSize(text);
		}
	}

	public string GetLanguageText(int id)
	{
		return ConstantData.languageList[id].text[(int)Game.systemLanguage];
	}

	public void SetFont(SpriteText text)
	{
		text.font = fonts[(int)Game.systemLanguage];
	}

	public void SetFontSize(SpriteText text)
	{
		text.SetCharacterSize(fontSizes[(int)Game.systemLanguage]);
	}
}
