namespace ZENRIVAN.SaveX
{
    /// <summary>
    /// Key/value store in the manner of Unity's PlayerPrefs. Set only changes memory; Save writes it
    /// to disk.
    /// </summary>
    public interface IPlayerPrefs
    {
        int GetInt(string key, int defaultValue);
        void SetInt(string key, int value);
        long GetLong(string key, long defaultValue = 0L);
        void SetLong(string key, long value);
        string GetString(string key, string defaultValue);
        void SetString(string key, string value);
        void Save();
    }
}
