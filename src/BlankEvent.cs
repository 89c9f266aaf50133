/*
 * Event asset with no effect when started or cleaned up.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Modifiers/BlankEvent")]
public class BlankEvent : AbstractGameEvent {
    public override void CleanupEvent()
    {
    }

    public override void StartEvent()
    {
    }
}
