/*
 * Raises its enemy's Priority a hundredfold while enabled and shows a shared effect parented to
 * the enemy. Disabling divides the priority back and hides the effect. Destruction also detaches
 * the effect, so it is not destroyed along with the enemy.
 */
using UnityEngine;

public class EnemyFocusToken : MonoBehaviour {
    private Transform effect;

    private Vector3 initialEffectScale;
    private IEnemy myEnemy;

    public void Setup(Transform effect) {
        this.effect = effect;
        initialEffectScale = effect.localScale;
        // Passing false makes the effect adopt the enemy's local space.
        effect.SetParent(transform, false);
        effect.localPosition = Vector3.zero;
        effect.localRotation = Quaternion.identity;
        effect.gameObject.SetActive(true);
    }

    private void OnEnable() {
        myEnemy = GetComponent<IEnemy>();
        if (myEnemy != null) {
            myEnemy.Priority *= 100;
        }
    }

    private void OnDisable() {
        if (myEnemy != null) {
            myEnemy.Priority /= 100;
        }
        
        cleanUp();
    }

    private void cleanUp() {
        effect.localScale = initialEffectScale;
        effect.gameObject.SetActive(false);
    }

    private void OnDestroy() {
        effect.parent = null;
        cleanUp();
    }
}
