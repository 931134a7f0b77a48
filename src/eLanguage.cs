/// <summary>
/// Named text ids into ConstantData.languageList, beside the ids of LanguageIndex.
/// </summary>
public enum eLanguage
{
    IN_USE = LanguageIndex.ZhengZaiShiYong,
    DIAN_ENGLISH = 132,
    FEN = 133,
    DASHEN_ZHIXISUOZAI = 134
}
