/*
 * Sends the character to its base with top priority while Active is set, and clears Active once it
 * is within 0.5 units.
 */
using DG.Tweening;
using UnityEngine;

public class FleeToBaseHandler : AbstractTargetHandler<BaseCharacterTarget> {
    [HideInInspector] public bool Active;

    protected override bool IsValidTargetImpl(BaseCharacterTarget target) {
        return Active;
    }

    protected override float GetPriorityImpl(BaseCharacterTarget target) {
        // float.MaxValue makes fleeing outrank every other target while active.
        return Active ? float.MaxValue : 0;
    }
    
    protected override void HandleImpl(BaseCharacterTarget target) {
        if (distanceToTarget(target) < .5f) {
            Active = false;
            return;
        }
        
        CharacterResponsibleFor.MoveTowardsTarget(target);
    }
}
