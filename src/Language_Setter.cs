using UnityEngine;

/// <summary>
/// Gives texts the words, the font and the character size of the current language
/// (Game.systemLanguage); fonts and fontSizes hold one entry per language.
/// </summary>
public class Language_Setter : MonoBehaviour {

	public TextAsset[] fonts;
	public float[] fontSizes;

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
