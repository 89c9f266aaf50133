using UnityEngine;

/// <summary>
/// One hit: its amount, whether it was a critical hit and the direction it came from.
/// </summary>
public struct Damage
{
    public int damage;
    public bool isCrit;
    public Vector3 direction;
}
