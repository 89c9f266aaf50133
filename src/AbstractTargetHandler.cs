using UnityEngine;

/// <summary>
/// Base of a survivor's target handlers: it handles the targets of type T for the CharacterBehaviour
/// on the same object and leaves the rules to the Impl hooks.
/// </summary>
public abstract class AbstractTargetHandler<T> : MonoBehaviour, ITargetHandler where T : class, ICharacterTarget
{
    protected CharacterBehaviour CharacterResponsibleFor { get; private set; }

    private void OnEnable()
    {
        CharacterResponsibleFor = GetComponent<CharacterBehaviour>();
        doOnEnable();
    }

    protected virtual void doOnEnable()
    {
    }

    public bool IsResponsibleFor(ICharacterTarget target)
    {
        return target is T;
    }

    public bool IsValidTarget(ICharacterTarget target)
    {
        return IsValidTargetImpl((T)target);
    }

    public float GetPriority(ICharacterTarget target)
    {
        return GetPriorityImpl((T)target);
    }

    public void Handle(ICharacterTarget target)
    {
        // Survivors walk unless the handler asks for running this frame.
        CharacterResponsibleFor.IsRunning = false;
        HandleImpl((T)target);
    }

    protected abstract bool IsValidTargetImpl(T target);

    protected abstract float GetPriorityImpl(T target);

    protected abstract void HandleImpl(T target);

    protected float distanceToTarget(T target)
    {
        return Vector3.Distance(CharacterResponsibleFor.Position, target.Position);
    }

    /// <summary>
    /// 1 on the target, falling towards 0 with distance: 1 / (1 + distance).
    /// </summary>
    protected float nearnessScore(T target)
    {
        return 1f / (1f + distanceToTarget(target));
    }
}
