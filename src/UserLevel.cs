using System;
using ZENRIVAN.SaveX;

/// <summary>
/// The player's level, kept in the save file. It starts at 1; the ObjectiveSystem raises it as
/// missions are completed.
/// </summary>
public class UserLevel
{
    private const string saveKey = "user_level";

    public event Action<int> LevelChanged;

    public int Level
    {
        get { return SaveFactory.SaveFile.GetInt(saveKey, 1); }
        set
        {
            SaveFactory.SaveFile.SetInt(saveKey, value);
            SaveFactory.SaveFile.Save();
            if (LevelChanged != null)
            {
                LevelChanged(value);
            }
        }
    }
}
