using System;

namespace ZENRIVAN.Games.RA.Game.CrateSystem
{
    /// <summary>
    /// One owned crate. It is locked until StartUnlock, unlocking while its duration runs from the
    /// unlock start (in UtcNow ticks), and unlocked after. Every change is handed to the manager to
    /// save.
    /// </summary>
    public class LootCrateInstance
    {
        private readonly Action changed;

        public LootCrateInstance(LootCrateType crateType, long unlockStartTicks, Action changed)
        {
            CrateType = crateType;
            UnlockStartTicks = unlockStartTicks;
            this.changed = changed;
        }

        public LootCrateType CrateType { get; private set; }

        /// <summary>
        /// 0 while locked.
        /// </summary>
        public long UnlockStartTicks { get; private set; }

        public bool WasOpened { get; private set; }

        public bool IsLocked
        {
            get { return UnlockStartTicks == 0L; }
        }

        public bool IsUnlocking
        {
            get { return !IsLocked && RemainingSeconds > 0d; }
        }

        public bool IsUnlocked
        {
            get { return !IsLocked && RemainingSeconds <= 0d; }
        }

        /// <summary>
        /// The whole duration while locked, then counting down to 0.
        /// </summary>
        public double RemainingSeconds
        {
            get
            {
                if (IsLocked) return CrateType.UnlockDuration.DurationInSeconds;
                return Math.Max(0d, CrateType.UnlockDuration.RemainingSeconds(UnlockStartTicks));
            }
        }

        public void StartUnlock()
        {
            if (!IsLocked) return;
            UnlockStartTicks = ScriptableDuration.NowTicks;
            changed();
        }

        /// <summary>
        /// Unlocked at once, as if the whole duration had passed.
        /// </summary>
        public void ForceUnlock()
        {
            UnlockStartTicks = ScriptableDuration.NowTicks - TimeSpan.FromSeconds(CrateType.UnlockDuration.DurationInSeconds).Ticks;
            changed();
        }

        /// <summary>
        /// Moves the unlock start back, so the crate is ready that much sooner.
        /// </summary>
        public void ReduceRemainingTime(double seconds)
        {
            UnlockStartTicks -= TimeSpan.FromSeconds(seconds).Ticks;
            changed();
        }

        public RewardBundle Open()
        {
            WasOpened = true;
            return RewardBundle.CreateFromDefintion(CrateType.Rewards);
        }
    }
}
