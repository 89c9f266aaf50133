/*
 * Holds an upgrade's level, its cost curve and its unlock rule, and raises WasUpgraded whenever
 * the level is set. TryUpgrade checks the cap and the parts balance, pays NextLevelCost and adds a
 * level; SetUpgradeLevel sets a level directly with no charge.
 */
using System;
using GameAnalyticsSDK;
using UnityEngine;

public class Upgradable : MonoBehaviour {
    int _currentLevel;
    [SerializeField]
    private float baseCategoryUnlockCost;
    [SerializeField]
    private string id;
    [SerializeField]
    private int maxLevel;

    [SerializeField]
    private UpgradableMeta meta;

    [SerializeField]
    private float exponentiationFactor = 1;

    [SerializeField]
    private float baseUpgradeCost = 2f;

    public event Action<int> WasUpgraded;

    public UpgradableMeta Meta {
        get {
            return meta;
        }
    }

    public bool RequiresInitialUnlock {
        get {
            // A positive unlock cost makes the upgradable start at level 0, locked until bought;
            // otherwise it starts at level 1.
            return baseCategoryUnlockCost > 0;
        }
    }
    public bool IsUnlocked {
        get {
            return !RequiresInitialUnlock || CurrentLevel >= 1;
        }
    }

    public string Name {
        get {
            return Loca.Get("upgradable/" + id + "/title");
        }
    }

    public float NextLevelCost {
        get {
            if(!IsUnlocked && baseCategoryUnlockCost > 0) {
                return Mathf.Ceil(baseCategoryUnlockCost);
            }

            // Example: baseUpgradeCost 2, factor 1 and level 3 give ceil(2*3*1.5^2) = ceil(13.5) =
            // 14; level 1 gives 2.
            return Mathf.Ceil(baseUpgradeCost * CurrentLevel * Mathf.Pow(1.5f * exponentiationFactor, CurrentLevel-1));
        }
    }

    public int CurrentLevel {
        get {
            return _currentLevel;
        }
        private set {
            // Values above MaxLevel are clamped, and the event fires on every set, even when the
            // level is unchanged.
            _currentLevel = value <= MaxLevel ? value : MaxLevel;
            if (WasUpgraded != null)
                WasUpgraded(_currentLevel);
        }
    }

    public string ID {
        get {
            return id;
        }
    }

    public int MaxLevel {
        get {
            return maxLevel;
        }
        set {
            maxLevel = value;
        }
    }
    
    void Awake() {
        // Assigned to the field directly, so no WasUpgraded event fires for the starting level.
        _currentLevel = StartLevel;
    }
    int StartLevel {
        get {
            return RequiresInitialUnlock ? 0 : 1;
        }
    }

    public bool TryUpgrade() {
        if (CurrentLevel >= MaxLevel) {
            return false;
        }

        if(GameBalance.Instance.PartsBalance.Amount < NextLevelCost) {
            return false;
        }

        GameAnalyticsHelper.Resource(GAResourceFlowType.Sink, "parts", NextLevelCost, "upgradeable", id);

        GameBalance.Instance.PartsBalance.AddAmount(-NextLevelCost);

        Upgrade();

        return true;
    }
    
    void Upgrade() {
        CurrentLevel += 1;
    }

    public void SetUpgradeLevel(int level) {
        CurrentLevel = level;
    }
}
