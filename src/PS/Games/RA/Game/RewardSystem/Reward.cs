namespace PS.Games.RA.Game.RewardSystem
{
    /// <summary>
    /// One reward handed out from its definition.
    /// </summary>
    public class Reward
    {
        public Reward(RewardDefinition definition)
        {
            Definition = definition;
        }

        public RewardDefinition Definition { get; private set; }

        public void Redeem()
        {
            Definition.RewardType.Redeem(Definition.Arguments.Amount);
        }
    }
}
