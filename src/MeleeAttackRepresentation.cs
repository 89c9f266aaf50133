using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the swing sprite on this child for a moment, turned towards the hit enemy.
/// </summary>
public class MeleeAttackRepresentation : MonoBehaviour
{
    [SerializeField]
    private float showDuration = 0.2f;

    private SpriteRenderer swing;

    private void Awake()
    {
        swing = GetComponent<SpriteRenderer>();
        swing.enabled = false;
    }

    public void DirectedMeleeAttack(Vector3 targetPosition)
    {
        Vector2 direction = targetPosition - transform.position;
        // Vector2.Angle is unsigned; targets to the right turn clockwise.
        float angle = Vector2.Angle(Vector2.up, direction) * (direction.x > 0 ? -1f : 1f);
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        StopAllCoroutines();
        StartCoroutine(showSwing());
    }

    private IEnumerator showSwing()
    {
        swing.enabled = true;
        yield return new WaitForSeconds(showDuration);
        swing.enabled = false;
    }
}
