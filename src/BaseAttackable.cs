using UnityEngine;

/// <summary>
/// Marks a unit of the base attack; BaseAttackUnitSpecifier keeps these hidden until the event
/// switches them on.
/// </summary>
public class BaseAttackable : MonoBehaviour
{
}
