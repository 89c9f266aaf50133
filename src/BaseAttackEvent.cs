/*
 * Event asset that enables the scene's base-attack units on start and hides them again on cleanup.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "RA/Events/Base Attack Event")]
public class BaseAttackEvent : AbstractGameEvent
{
    BaseAttackUnitSpecifier unitSpecifier;
    public override void StartEvent()
    {
        unitSpecifier = FindObjectOfType<BaseAttackUnitSpecifier>();
        // With no specifier in the scene, the event stays inactive.
        if (!unitSpecifier)
            return;

        Active = true;

        unitSpecifier.Activate();
    }

    public override void CleanupEvent()
    {
        Active = false;
        unitSpecifier.Deactivate();
    }
}
