/*
 * Runtime state of an equipped weapon: Equip fills the clip from the WeaponItem, puts the weapon
 * in the character's slot and caches the AttackExecuter that every attack is passed to, so Equip
 * must come before any attack. Melee and ranged attacks share lastAttackTime as their cooldown
 * timestamp. An emptied clip is marked -1, and the first ranged attempt after ReloadDuration
 * refills it.
 */
using System;
using UnityEngine;

public class WeaponInstance : IEquipable {

	AttackExecuter attackExecuter;
	private float lastAttackTime;


	private float reloadStartTime;

	public WeaponItem WeaponType { get; set; }
	public int CurrentAmmoInClip { get; set; }
	public int MaxAmmoInClip { get; set; }

    public event Action isReloading; 
    public event Action hasShot;

    public Sprite Icon { get { return WeaponType.WeaponIcon; } }

    public void Equip(CharacterBehaviour character)
	{
		CurrentAmmoInClip = WeaponType.AmmoInClip;
		MaxAmmoInClip = WeaponType.AmmoInClip;
		character.Character.Stats.WeaponItemSlot = this;

		attackExecuter = character.GetComponent<AttackExecuter>();

	}
	/// <summary>
	/// Example: 4 attacks per second allows the next attack once more than 0.25 s have passed.
	/// </summary>
	bool NextAttackPossible
	{
		get { return ( Time.time - lastAttackTime ) > (1f/WeaponType.AttacksPerSeconds); }
	}
	bool ReloadFinished
	{
		get { return ( Time.time - reloadStartTime) > WeaponType.ReloadDuration; }
	}
	public void ExecuteMeleeAttack(Character attacker)
	{
		if((Time.time - lastAttackTime) > (1f / WeaponType.MeleeAttacksPerSeconds))
		{
			// Strength 25 adds (int)2.5 = 2 to MeleeDamage.
			int attackerStregthBasedModifier = (int)(attacker.Stats.Strength * 0.1f);

			int totalDamage = attackerStregthBasedModifier + WeaponType.MeleeDamage;

			// Shares the timestamp with ranged attacks, so a melee hit also delays the next shot,
			// and the reverse.
			lastAttackTime = Time.time;

			attackExecuter.ExecuteMeleeAttack(WeaponType.MeleeRange,totalDamage);
		}
	}
	public void ExecuteRangedAttack(Character attacker, Vector2 target)
	{
		if (!NextAttackPossible)
			return;
		// The refill happens only here, when a shot is attempted after the cooldown; nothing
		// refills the clip on a timer.
		checkReload();

		// Still -1 during a reload, so this also blocks shots until the refill.
		if (CurrentAmmoInClip <= 0)
			return;

		// Attacker Perception describes Accurancy
		attackExecuter.ExecuteRangedAttack(target, WeaponType.Range,WeaponType.RangedDamage,attacker.Stats.Perception);
		CurrentAmmoInClip -= 1;
		lastAttackTime = Time.time;

        if (hasShot != null)
            hasShot();

        // hasShot fires after every shot and isReloading fires once, when the clip reaches 0; the
        // -1 marker then waits for checkReload.
        if (CurrentAmmoInClip <= 0 && CurrentAmmoInClip != -1)
		{
		    if (isReloading !=null)
                isReloading();

		    startReload();
			CurrentAmmoInClip = -1;

		}
    }


	void checkReload()
	{
		// Only a -1 clip refills, and only after ReloadDuration; e.g. a 2 s reload started at t =
		// 10 refills on the first attempt after t = 12.
		if (CurrentAmmoInClip != -1 || !ReloadFinished)
			return;
		CurrentAmmoInClip = MaxAmmoInClip;
	}
	void startReload()
	{
		reloadStartTime = Time.time;
	}
}
