/*
 * Moves the character toward an active regroup token until it is inside the token's radius.
 */
using UnityEngine;

public class RegroupHandler : AbstractTargetHandler<RegroupToken> {
    protected override bool IsValidTargetImpl(RegroupToken target) => target.Active;

    protected override float GetPriorityImpl(RegroupToken target) {
        var dist = Vector3.Distance(CharacterResponsibleFor.Position, target.Position);
        // Inside the radius priority drops to 0; outside, it outranks everything.
        return dist < target.Radius ? 0 : float.MaxValue;
    }

    protected override void HandleImpl(RegroupToken target) => CharacterResponsibleFor.MoveTowardsTarget(target);
}
