using System;

namespace PS.Games.RA.Game.RewardSystem
{
    /// <summary>
    /// What a reward gives: its type and arguments, e.g. scrap with Amount 15.
    /// </summary>
    [Serializable]
    public class RewardDefinition
    {
        [Serializable]
        public class RewardArguments
        {
            public long Amount;
        }

        public AbstractRewardType RewardType;
        public RewardArguments Arguments = new RewardArguments();
    }
}
