/*
 * Something with an icon sprite that can be equipped on a CharacterBehaviour.
 */
using UnityEngine;

public interface IEquipable
{
    Sprite Icon { get; }
    void Equip(CharacterBehaviour character);
}
