using System.Linq;
using ZENRIVAN.SaveX;

/// <summary>
/// The ids of the skins the player has unlocked, kept in the crypted save file.
/// </summary>
public class UnlockedSkins
{
    private const string saveKey = "unlocked_skins";

    public static readonly UnlockedSkins Instance = new UnlockedSkins();

    private string[] ids
    {
        get { return SaveFactory.CryptedSaveFile.GetString(saveKey, string.Empty).Split(','); }
    }

    public bool IsUnlocked(string skinId)
    {
        return ids.Contains(skinId);
    }

    public void Unlock(string skinId)
    {
        SaveFactory.CryptedSaveFile.SetString(saveKey, string.Join(",", ids.Append(skinId)));
        SaveFactory.CryptedSaveFile.Save();
    }
}
