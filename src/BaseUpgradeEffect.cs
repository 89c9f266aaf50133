/*
 * Grants a one-off scrap bonus from a base upgrade at the first wave start where its level is at
 * least 2, and logs it to analytics as a resource source.
 */
using UnityEngine;
using GameAnalyticsSDK;
using static GameBalance;

public class BaseUpgradeEffect : MonoBehaviour {
    RAGameManager gameManager;

    [SerializeField]
    float scrapPerLevel;
    
    [SerializeField]
    Upgradable upgradable;

    bool bonusProvided;

    void OnEnable()
    {
        gameManager = RAGameManager.FindInstance();
        gameManager.WaveStarted += GameManager_WaveStarted;
    }

    private void OnDisable()
    {
        if(gameManager)
            gameManager.WaveStarted -= GameManager_WaveStarted;
    }

    private void GameManager_WaveStarted(int wave)
    {
        if (bonusProvided)
            return;

        if (upgradable.CurrentLevel < 2)
            return;

        // Example: level 3 with scrapPerLevel 10 gives 30 scrap. bonusProvided is never reset, so
        // later waves give nothing.
        float scrapIncome = upgradable.CurrentLevel * scrapPerLevel;
        bonusProvided = true;
        GameAnalyticsHelper.Resource(GAResourceFlowType.Source,
            "scrap", scrapIncome, "upgrade_effect", "base");
        GameBalance.Instance.ScrapBalance.AddAmount(scrapIncome);
    }
}
