namespace RA.Global
{
    /// <summary>
    /// Crowbars force a locked crate open; one is spent per crate.
    /// </summary>
    public class CrowbarBalance : GameBalance.Balance
    {
        public CrowbarBalance() : base("balance_crowbars")
        {
        }
    }
}
