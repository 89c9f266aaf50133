/*
 * Toggles flee-to-base on the first character found within radius 2 of a point. It then makes that
 * character re-evaluate its target, so the change applies at once.
 */
using UnityEngine;

public class FleeToBaseTactic : MonoBehaviour {
    [SerializeField] private LayerMask layerMask;

    public void SendToBase(Vector3 pos) {
        var hits = Physics2D.CircleCastAll(pos, 2f, Vector2.zero, 10f, layerMask.value);
        if (hits.Length == 0) return;

        CharacterBehaviour character = null;
        foreach (var hit in hits) {
            if (hit.collider == null) continue;

            character = hit.collider.GetComponentInChildren<CharacterBehaviour>();
            if (character != null) {
                break;
            }
        }

        if (character == null) return;

        var fleeHandler = character.GetComponent<FleeToBaseHandler>();
        // Selecting a fleeing character again cancels its flight.
        fleeHandler.Active = !fleeHandler.Active;
        character.ReEvaluateTarget();
    }
}
