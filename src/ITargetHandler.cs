/// <summary>
/// One kind of behaviour of a survivor: it says which targets it handles, how much it wants them and
/// what to do with them.
/// </summary>
public interface ITargetHandler
{
    bool IsResponsibleFor(ICharacterTarget target);
    bool IsValidTarget(ICharacterTarget target);
    float GetPriority(ICharacterTarget target);
    void Handle(ICharacterTarget target);
}
