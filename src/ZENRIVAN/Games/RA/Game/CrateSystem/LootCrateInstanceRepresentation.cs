using UnityEngine;

namespace ZENRIVAN.Games.RA.Game.CrateSystem
{
    /// <summary>
    /// The crate's look, driven by its Animator: a "waiting" bool wiggles it while it waits to be
    /// opened, an "open" trigger plays the opening.
    /// </summary>
    public class LootCrateInstanceRepresentation : MonoBehaviour
    {
        private static readonly int waitingId = Animator.StringToHash("waiting");
        private static readonly int openId = Animator.StringToHash("open");

        public LootCrateInstance InstanceToRepresent { get; private set; }

        public void Setup(LootCrateInstance instance)
        {
            InstanceToRepresent = instance;
        }

        public void PlayWaitingForOpenAnimation()
        {
            GetComponent<Animator>().SetBool(waitingId, true);
        }

        public void StopAnimations()
        {
            GetComponent<Animator>().SetBool(waitingId, false);
        }

        public void PlayOpenAnimation()
        {
            GetComponent<Animator>().SetTrigger(openId);
        }
    }
}
