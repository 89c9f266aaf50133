using I2.Loc;

/// <summary>
/// Looks a term up in the term table (Data/I2Languages.csv) for the current language.
/// </summary>
public static class Loca
{
    public static string Get(string term)
    {
        return LocalizationManager.GetTranslation(term);
    }
}
