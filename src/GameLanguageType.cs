/// <summary>
/// Languages, implicitly numbered: English 0, SimpleChinese 1, TraditionalChinese 2.
/// </summary>
public enum GameLanguageType
{
    English, SimpleChinese, TraditionalChinese
}
