using System;
using UnityEngine;
using ZENRIVAN.SaveX;

/// <summary>
/// The prestige level (the year), kept in the save file and starting at 1. A prestige costs parts,
/// and the cost grows with every level.
/// </summary>
public class PrestigeManager : GameObjectSingleton<PrestigeManager>, IPrestigeLevel, ICost
{
    private const string saveKey = "prestige_level";

    [SerializeField]
    private long baseCost = 1000;

    [SerializeField]
    private float costFactorPerLevel = 2f;

    public event Action<int> PrestigeLevelChanged;

    protected override bool dontDestroyOnLoad { get { return false; } }

    public int CurrentPrestigeLevel
    {
        get { return SaveFactory.SaveFile.GetInt(saveKey, 1); }
    }

    /// <summary>
    /// Example: with 1000 and a factor of 2, level 1 costs 1000 parts and level 3 costs 4000.
    /// </summary>
    public GameBalance.GameEconomyAmount Cost
    {
        get
        {
            return new GameBalance.GameEconomyAmount
            {
                Parts = (long) (baseCost * Mathf.Pow(costFactorPerLevel, CurrentPrestigeLevel - 1))
            };
        }
    }

    /// <summary>
    /// The scene's manager, or a new one when the scene has none.
    /// </summary>
    public static IPrestigeLevel FindInstance()
    {
        return Instance;
    }

    public bool TryUpgrade()
    {
        var cost = Cost.Parts;
        var parts = GameBalance.Instance.PartsBalance;
        if (parts.Amount < cost)
        {
            return false;
        }

        parts.AddAmount(-cost);
        var level = CurrentPrestigeLevel + 1;
        SaveFactory.SaveFile.SetInt(saveKey, level);
        SaveFactory.SaveFile.Save();
        if (PrestigeLevelChanged != null)
        {
            PrestigeLevelChanged(level);
        }

        return true;
    }
}
