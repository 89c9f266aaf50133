/*
 * Walks straight at the closest CharacterBehaviour and hits it at a limited rate while within
 * attackRange, taking hits through DealDamage and destroying itself once health reaches zero.
 * Update picks a target again every second or whenever the current one is gone. StopMoving halts
 * both walking and attacking until a game-time moment. All timers compare against Time.time, so
 * they run on game time.
 */
using System;
using UnityEngine;

/// <summary>
/// A zombie: it walks straight at the nearest survivor and hurts it while in reach, until it is
/// killed and destroyed.
/// </summary>
public class StupidEnemy : MonoBehaviour, IEnemy, IDamagable, IDamageDealer
{
    /// <summary>
    /// Names the kind of zombie, e.g. for kill missions.
    /// </summary>
    [SerializeField]
    private string id = "zombie";

    [SerializeField]
    private int maxHealth = 100;

    [SerializeField]
    private float speed = 1f;

    [SerializeField]
    private float attackRange = 0.75f;

    [SerializeField]
    private int attackDamage = 10;

    [SerializeField]
    private float attacksPerSecond = 1f;

    [SerializeField]
    private int priority = 2;

    private int health;
    /// <summary>
    /// Starting at float.MinValue means the first attack in range happens at once.
    /// </summary>
    private float lastAttackTime = float.MinValue;
    /// <summary>
    /// Starting at float.MinValue means the zombie is not frozen at spawn.
    /// </summary>
    private float frozenUntil = float.MinValue;
    private float nextTargetSearch;
    private CharacterBehaviour target;
    private Transform myTransform;

    public string ID
    {
        get { return id; }
    }

    public int Priority
    {
        get { return priority; }
        set { priority = value; }
    }

    public Vector3 Position
    {
        get { return myTransform.position; }
    }

    public bool IsCompletelyDamaged
    {
        get { return health <= 0; }
    }

    public float RemainingLifePercentage
    {
        get { return health / (float)maxHealth; }
    }

    public event Action<IDamagable, Damage> ReceivedDamage;

    private void Awake()
    {
        myTransform = transform;
        health = maxHealth;
    }

    public void StopMoving(float seconds)
    {
        // Each call replaces the end time, even with a shorter one: frozen until 10, then
        // StopMoving(1) at 5 ends the freeze at 6.
        frozenUntil = Time.time + seconds;
    }

    public void DealDamage(Damage damage, IDamageDealer damageDealer)
    {
        // A dead zombie takes no further hits, so its death is reported once.
        if (IsCompletelyDamaged)
            return;

        health -= damage.damage;
        if (ReceivedDamage != null)
            ReceivedDamage(this, damage);

        if (IsCompletelyDamaged)
            Destroy(gameObject);
    }

    private void Update()
    {
        if (Time.time < frozenUntil)
            return;

        // The nearest survivor is looked up again every second, or at once when the target is gone.
        if (target == null || Time.time >= nextTargetSearch)
        {
            target = nearestSurvivor();
            nextTargetSearch = Time.time + 1f;
            if (target == null)
                return;
        }

        Vector3 targetPosition = target.transform.position;
        // Matching z keeps the distance check and the step within the zombie's own plane.
        targetPosition.z = myTransform.position.z;
        Vector3 toTarget = targetPosition - myTransform.position;
        if (Vector3.Distance(targetPosition, myTransform.position) > attackRange)
        {
            myTransform.position += toTarget.normalized * speed * Time.deltaTime;
            return;
        }

        // With attacksPerSecond 2, hits are at least 0.5 seconds apart; with 0, the interval is
        // infinite and no hit lands.
        if (Time.time - lastAttackTime < 1f / attacksPerSecond)
            return;

        lastAttackTime = Time.time;
        // The direction passed on is the raw vector towards the target, not a unit vector.
        target.DealDamage(new Damage { damage = attackDamage, direction = toTarget }, this);
    }

    private CharacterBehaviour nearestSurvivor()
    {
        CharacterBehaviour nearest = null;
        // Returns null when the scene has no CharacterBehaviour, which leaves Update idle until
        // the next search.
        float nearestDistance = float.MaxValue;
        foreach (var survivor in FindObjectsOfType<CharacterBehaviour>())
        {
            float distance = Vector3.Distance(survivor.transform.position, myTransform.position);
            if (distance < nearestDistance)
            {
                nearest = survivor;
                nearestDistance = distance;
            }
        }
        return nearest;
    }
}
