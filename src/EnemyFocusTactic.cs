/*
 * Marks one enemy near a point as focused by attaching a focus token to it, and removes the mark
 * when the same enemy is picked again. Only one token is tracked: the old token is destroyed
 * before a new one is added, and characters re-evaluate their targets after each change.
 */
using UnityEngine;

public class EnemyFocusTactic : MonoBehaviour {
    private EnemyFocusToken currentEnemyToken;
    [SerializeField] private LayerMask layerMask;
    [SerializeField] private Transform focusEffect;
    
    private IEnemy lastEnemy;

    private void Awake() {
        focusEffect.gameObject.SetActive(false);
    }

    public void TryMarkImportant(Vector3 pos) {
        var hits = Physics2D.CircleCastAll(pos, 2f, Vector2.zero, 10f, layerMask.value);
        if (hits.Length == 0) return;

        IEnemy enemy = null;
        foreach (var hit in hits) {
            if (hit.collider == null) continue;

            enemy = hit.collider.GetComponentInChildren<IEnemy>();
            if (enemy != null) {
                break;
            }
        }

        if (currentEnemyToken != null) {
            // Destroyed immediately so the old token releases the shared focus effect before a new
            // token reparents it.
            DestroyImmediate(currentEnemyToken);
            // Picking the currently focused enemy again only clears the focus.
            if (enemy == lastEnemy) {
                lastEnemy = null;
                TacticHelpers.ForceTargetReEvaluationOfCharacters();
                return;
            }
        }

        if (enemy == null) {
            return;
        }
        
        var component = enemy as MonoBehaviour;
        if (component == null) {
            return;
        }

        currentEnemyToken = component.gameObject.AddComponent<EnemyFocusToken>();
        currentEnemyToken.Setup(focusEffect);
        lastEnemy = enemy;

        TacticHelpers.ForceTargetReEvaluationOfCharacters();
    }
}
