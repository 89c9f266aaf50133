/*
 * Carries out a character's melee and ranged attacks, each costing one stamina. Start caches the
 * character and its components, and OnEnable snapshots the colliders that bullets should pass
 * through. Melee damages the first enemy found in a circle, while ranged spawns the weapon's
 * bullet prefab with spread, a shell effect and a sound. Both paths build their Damage through
 * calculatedDamage, which applies a crit roll, DamageMultiplier and the prestige increase in that
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AttackExecuter : MonoBehaviour
{
    /// <summary>
    /// Multiplies every attack's damage after the crit roll and before the prestige increase.
    /// </summary>
    private int damageMultiplier = 1;
    public int DamageMultiplier
    {
        get { return damageMultiplier; }
        set { damageMultiplier = value; }
    }

    AudioSource audioSource;

    /// <summary>
    /// The shooter's own collider plus the colliders of every CharacterBehaviour found when
    /// OnEnable ran; characters created later are not in the list.
    /// </summary>
    Collider2D[] ignoreColliders;
    MeleeAttackRepresentation mAttack;
    Character myCharacter;
    CharacterBehaviour myCharacterBehaviour;

    [SerializeField]
    private LayerMask shootIgnoreLayer;
    Transform myTransform;

    void Start()
    {

        audioSource = GetComponent<AudioSource>();
        myCharacterBehaviour = GetComponent<CharacterBehaviour>();
        myCharacter = myCharacterBehaviour.Character;
        mAttack = GetComponentInChildren<MeleeAttackRepresentation>();
        myTransform = transform;

    }
    /// <summary>
    /// Unity calls OnEnable before Start, so this must not use the fields cached in Start.
    /// </summary>
    private void OnEnable()
    {
        var cols = new List<Collider2D> { GetComponent<Collider2D>() };
        var characters = FindObjectsOfType<CharacterBehaviour>().Select(c => c.GetComponent<Collider2D>());
        cols.AddRange(characters);
        ignoreColliders = cols.ToArray();
    }
    public void ExecuteMeleeAttack(float range, int damage)
    {
        myCharacter.Stats.CurrentStamina -= 1;
        Vector3 myPosition = myTransform.position;
        // The global queriesHitTriggers setting is saved and restored so that trigger colliders
        // are excluded only for this overlap query.
        bool queries_hittriggers = Physics2D.queriesHitTriggers;
        Physics2D.queriesHitTriggers = false;
        var collidersInRange = Physics2D.OverlapCircleAll(myPosition, range);
        Physics2D.queriesHitTriggers = queries_hittriggers;

        var mEnemyArray = collidersInRange.Select(c => c.GetComponent<IEnemy>()).Where(c => c != null).Select(c => c).ToArray();

        // With no enemy in range, nothing is animated or played, but the stamina has already been
        // spent.
        if (mEnemyArray.Length == 0)
        {
            return;
        }
        // The first enemy in OverlapCircleAll's result takes the real hit; the order is whatever
        // the physics query returns.
        IEnemy targetEnemy = mEnemyArray[0];

        mAttack.DirectedMeleeAttack(targetEnemy.Position);
        Damage meleeDamage = calculatedDamage(damage);
        meleeDamage.direction = targetEnemy.Position - myPosition;

        targetEnemy.DealDamage(meleeDamage, myCharacterBehaviour);

        VariableSound meleeSound = myCharacter.Stats.WeaponItemSlot.WeaponType.MeleeSound;
        playVariableSound(meleeSound);

        // Every other enemy in range gets a zero-damage Damage with no direction, still credited
        // to this character.
        for (int i = 1; i < mEnemyArray.Length; i++)
        {
            mEnemyArray[i].DealDamage(new Damage { damage = 0 }, myCharacterBehaviour);
        }
    }
    void playVariableSound(VariableSound varSound)
    {
        if (varSound == null)
            return;

        RandomizedSound randomizedSound = varSound.GetNewSound();
        if (randomizedSound.clip == null)
            return;
        audioSource.clip = randomizedSound.clip;
        audioSource.pitch = randomizedSound.pitch;
        // Volume is scaled to one fifth of the randomized value.
        audioSource.volume = (randomizedSound.volume) * 0.2f;
        audioSource.loop = false;
        audioSource.Play();

    }
    /// <summary>
    /// The integer Random.Range gives 0 to 99, and a crit happens when the roll is at most luck /
    /// 10 with integer division. Luck 50 gives a threshold of 5, so 6 of 100 rolls crit; luck 0
    /// still crits on a roll of 0.
    /// </summary>
    int calculateCritDamage(int damage, out bool didCrit)
    {
        int luck = myCharacter.Stats.Luck;
        int critRoll = Random.Range(0, 100);
        didCrit = false;
        if (critRoll <= (luck / 10))
        {

            damage *= myCharacter.Stats.CritMultiplier;
            didCrit = true;
        }

        return damage;
    }

    public void ExecuteRangedAttack(Vector2 targetPosition, float range, int baseDamage, int accuracy)
    {
        myCharacter.Stats.CurrentStamina -= 1;
        //Accuracy is between 0 and 100 . 100 is most accurate.
        //Apply wide/sprawling
        int wide = Random.Range(-1, 1);
        // The integer Random.Range(-1, 1) returns only -1 or 0, so the target either stays put or
        // moves by -spread on both axes; accuracy 60 gives spread 0.4.
        float spread = (100f - accuracy) / 100;
        targetPosition.x += spread * wide;
        targetPosition.y += spread * wide;


        // Left unnormalized so the Damage keeps the full shooter-to-target vector; only the bullet
        // gets the normalized direction.
        Vector2 direction = Vector3.zero;
        Vector3 myPosition = myTransform.position;
        direction.x = targetPosition.x - myPosition.x;
        direction.y = targetPosition.y - myPosition.y;

        var _weaponItem = myCharacter.Stats.WeaponItemSlot.WeaponType;
        GameObject bullet = Instantiate(_weaponItem.BulletPrefab, myPosition, myTransform.rotation);

        Damage rangedDamage = calculatedDamage(baseDamage);
        rangedDamage.direction = new Vector3(direction.x, direction.y);

        var shootable = bullet.GetComponent<IShootable>();
        shootable.ShootBullet(ignoreColliders, direction.normalized, _weaponItem.BulletSpeed, rangedDamage, _weaponItem.BulletLifeTime, myCharacterBehaviour);

        if (_weaponItem.BulletShell != null)
        {
            // Shells come from the shared pool rather than from Instantiate.
            Transform shell = GameObjectSingleton<DDPoolFactory>.Instance.Pool.RequestInstance(_weaponItem.BulletShell.transform);
            shell.SetPositionAndRotation(myPosition, Quaternion.identity);
            PixelExplosion shellExplosion = shell.GetComponent<PixelExplosion>();


            // Vector2.Angle is unsigned (0 to 180), and the arc spans 20 degrees below it; e.g.
            // shooting right gives 180, so shells fly between 160 and 180.
            float angleRight = Vector2.Angle(direction, Vector2.left);
            float angleLeft = angleRight - 20;

            shellExplosion.maxAngle = Mathf.Max(angleRight, angleLeft);
            shellExplosion.minAngle = Mathf.Min(angleRight, angleLeft);

            shellExplosion.Explode(1f);
        }

        VariableSound shootSound = myCharacter.Stats.WeaponItemSlot.WeaponType.ShootSound;
        playVariableSound(shootSound);

    }
    /// <summary>
    /// Example: base 10 with a crit multiplier of 2 and DamageMultiplier 1 gives 20 before the
    /// prestige increase.
    /// </summary>
    Damage calculatedDamage(int baseDamage)
    {
        bool didCrit = false;
        int critBasedDamageModifier = calculateCritDamage(baseDamage, out didCrit);
        int totalDamage = critBasedDamageModifier * DamageMultiplier;
        totalDamage = PrestigeBasedDamageMultiplierFactory.Instance.IncreaseDamage(totalDamage);
        return new Damage { damage = totalDamage, isCrit = didCrit };
    }


}
