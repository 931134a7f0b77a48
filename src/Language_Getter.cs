/// <summary>
/// The code of the game's language, in eSYSTEMLANGUAGE order.
/// </summary>
public class Language_Getter
{
    private static string[] languageCodes = { "zh", "zh-TW", "en", "ja", "es" };

    public static string LanguageCode
    {
        get { return languageCodes[(int)Game.systemLanguage]; }
    }
}
