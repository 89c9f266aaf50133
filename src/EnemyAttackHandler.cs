using UnityEngine;

/// <summary>
/// Sends an armed survivor after zombies: the higher an enemy's priority and the nearer it is, the
/// more it is wanted. Out of weapon range the survivor walks up to it; in range it stands and attacks,
/// shooting when the weapon has a range and striking otherwise.
/// </summary>
public class EnemyAttackHandler : AbstractTargetHandler<IEnemy>
{
    protected override bool IsValidTargetImpl(IEnemy target)
    {
        var damagable = target as IDamagable;
        return CharacterResponsibleFor.Character.Stats.WeaponItemSlot != null && (damagable == null || !damagable.IsCompletelyDamaged);
    }

    protected override float GetPriorityImpl(IEnemy target)
    {
        return target.Priority + nearnessScore(target);
    }

    protected override void HandleImpl(IEnemy target)
    {
        Character character = CharacterResponsibleFor.Character;
        WeaponInstance weapon = character.Stats.WeaponItemSlot;
        bool ranged = weapon.WeaponType.Range > 0;
        float range = ranged ? weapon.WeaponType.Range : weapon.WeaponType.MeleeRange;

        if (distanceToTarget(target) > range)
        {
            CharacterResponsibleFor.MoveTowardsTarget(target);
            return;
        }

        CharacterResponsibleFor.Stay();
        if (ranged)
        {
            weapon.ExecuteRangedAttack(character, target.Position);
        }
        else
        {
            weapon.ExecuteMeleeAttack(character);
        }
    }
}
