/*
 * Records the object's position once at Start as a fixed character target.
 */
using UnityEngine;

public class BaseCharacterTarget : MonoBehaviour, ICharacterTarget {
    public Vector3 Position { get; private set; }

    private void Start() {
        Position = transform.position;
    }
}
