using UnityEngine;

/// <summary>
/// Something a survivor can go for: loot, the rally point, the base or a zombie.
/// </summary>
public interface ICharacterTarget
{
    Vector3 Position { get; }
}
