using System;
using System.Globalization;
using RA.Global;
using ZENRIVAN.SaveX;

/// <summary>
/// The player's currencies: scrap, parts and crowbars. They are progress, so each one is kept in
/// the save file and read back on the next run.
/// </summary>
public class GameBalance
{
    private static GameBalance _instance;

    public static GameBalance Instance
    {
        get { return _instance ?? (_instance = new GameBalance()); }
    }

    public IBalance ScrapBalance { get; } = new Balance("balance_scrap");
    public IBalance PartsBalance { get; } = new Balance("balance_parts");
    public CrowbarBalance CrowbarBalance { get; } = new CrowbarBalance();

    /// <summary>
    /// A bundle of parts and scrap, e.g. the content of a loot item. A value type, so a copy can be
    /// changed without touching the original.
    /// </summary>
    [Serializable]
    public struct GameEconomyAmount
    {
        public long Parts;
        public int Scrap;
    }

    /// <summary>
    /// An amount stored under its own key in the save file. Changes are set at once and written
    /// with the next Save of the file (SaveAndCloseFileSystemOnDestroy saves on pause and quit).
    /// </summary>
    public class Balance : IBalance
    {
        private readonly string saveKey;

        public event Action<float> BalanceChanged;

        public Balance(string saveKey)
        {
            this.saveKey = saveKey;
            Amount = float.Parse(SaveFactory.SaveFile.GetString(saveKey, "0"), CultureInfo.InvariantCulture);
        }

        public float Amount { get; private set; }

        /// <summary>
        /// A negative amount spends; callers check the amount first.
        /// </summary>
        public void AddAmount(float amount)
        {
            Amount += amount;
            SaveFactory.SaveFile.SetString(saveKey, Amount.ToString("R", CultureInfo.InvariantCulture));
            if (BalanceChanged != null)
            {
                BalanceChanged(Amount);
            }
        }
    }
}
