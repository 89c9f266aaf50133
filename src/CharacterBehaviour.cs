/*
 * Drives an AI-controlled unit: it scans a circle around itself for colliders on targetLayers,
 * keeps those that some ITargetHandler is responsible for and accepts, picks the highest-priority
 * one and steers the AIPathDD toward it. Each frame Update either passes the live target to its
 * best handler or re-evaluates, then sets the pathfinder speed from the character's stats.
 * Re-evaluation also runs on a random 5–10 s timer and after every hit taken through DealDamage,
 * which raises ReceivedDamage for listeners. AssignCharacter must run before the first Update,
 * LateUpdate or IsRunning set, because those read Character; LateUpdate destroys the object once
 * its stats report death.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using Sirenix.OdinInspector;
using UnityEngine;
#pragma warning disable 649

public class CharacterBehaviour : MonoBehaviour, IDamageDealer, IPlayerUnit, IDamagable
{
	private ICharacterTarget currentTarget { get; set; }
	private GameObject currentTargetGO;
	private bool _isRunning;

	/// <summary>
	/// Shared hit buffer for OverlapCircleNonAlloc: a scan reports at most 1000 colliders and drops
	/// the rest. tmpTargetList is likewise reused and overwritten on every scan.
	/// </summary>
	private readonly Collider2D[] allocedCollider2Ds = new Collider2D[1000];
	private readonly List<ICharacterTarget> tmpTargetList = new List<ICharacterTarget>(1000);

	[SerializeField]
	private VariableSound deathSound;
	
	private float targetAquiringRange
	{
		// 0.1f * 10f is 1, so the radius is 1 plus Perception; a Perception of 5 gives 6 world
		// units.
		get { return 1f + Character.Stats.Perception * 0.1f * 10f; }
	}

	public Character Character { get; private set; }

	public bool IsRunning
	{
		get
		{
			return this._isRunning;
		}
		set
		{
			// Running is refused only while stamina is negative, so zero stamina still allows it.
			this._isRunning = (value && !(Character.Stats.CurrentStamina < 0));
		}
	}

	private float movementSpeedFactor
	{
		get
		{
			ArmorInstance armorSlot = Character.Stats.ArmorSlot;
			// Armor slows by its SpeedReduction, softened by Strength: a reduction of 0.8 and
			// Strength 25 give 0.8 * 0.75 = 0.6. Agility 20 then adds 0.2, so the result is 0.8 *
			// SpeedFactor.
			float armorSpeedFactor = (armorSlot != null) ? armorSlot.ArmorType.SpeedReduction * (1.0f - Character.Stats.Strength / 100.0f) : 1;
			return (1.0f * armorSpeedFactor + Character.Stats.Agility / 100.0f) * this.SpeedFactor;
		}
	}

	public float SpeedFactor { get; set; }

	public string Name
	{
		get
		{
			return this.Character.Representation.Name;
		}
	}

	public void DealDamage(Damage damage, IDamageDealer damageDealer)
	{
		// An invincible unit takes no damage, keeps its target and raises no ReceivedDamage event.
		if (this.Invincible)
		{
			return;
		}
		this.Character.Stats.ApplyDamage(damage.damage, damageDealer);
		ReEvaluateTarget();
		if (this.ReceivedDamage != null)
		{
			this.ReceivedDamage(this, damage);
		}
	}

	public bool IsCompletelyDamaged
	{
		get
		{
			return this.Character.Stats.IsDead;
		}
	}

	public float RemainingLifePercentage
	{
		get
		{
			return (float)this.Character.Stats.CurrentHealth / this.Character.Stats.MaxHealth;
		}
	}

	public event System.Action<IDamagable, Damage> ReceivedDamage;

	[SerializeField] LayerMask targetLayers;
	
	public bool Invincible = false;
	
	private ITargetHandler[] targetHandlers;

	// Use this for initialization
	void Start ()
	{
		pathfinder = GetComponent<AIPathDD>();
		// SpeedFactor is 0 until Start runs, so movementSpeedFactor is 0 before then.
		this.SpeedFactor = 1.0f;
		this.targetHandlers = this.GetComponents<ITargetHandler>();
		myTransform = transform;
	}

	void OnEnable()
	{
		// Clearing the target makes the next Update re-evaluate, and the coroutine adds the
		// periodic re-evaluation.
		clearTarget();

		StartCoroutine(findCurrentTarget());
	}
	
	private void resetAllocatedColliders()
	{
		for (int i = 0; i < this.allocedCollider2Ds.Length; i++)
		{
			this.allocedCollider2Ds[i] = null;
		}
	}

	public void AssignCharacter(Character character)
	{
		this.Character = character;
	}

	private IEnumerator findCurrentTarget()
	{
		while (true)
		{
			// Random 5–10 s waits keep units from re-evaluating together; the first timed
			// re-evaluation comes only after the first wait.
			yield return new WaitForSeconds(Random.Range(5f, 10f));
			this.ReEvaluateTarget();
		}
	}

	void OnDrawGizmos()
	{
		if (this.Character != null)
		{
			Gizmos.color = new Color(1, 0, 0, 0.25f);
			Gizmos.DrawWireSphere(Position, targetAquiringRange);
		}
	}

	private Vector3 randomTargetPosition;

	/// <summary>
	/// Keeps the strictly highest priority, so the earliest candidate wins a tie. No candidates
	/// gives null, and a target whose priority is float.MinValue is never chosen.
	/// </summary>
	private ICharacterTarget mostImportantTarget()
	{
		var targets = this.findNearbyTargets();
		ICharacterTarget prefered = null;
		float bestPriority = float.MinValue;
		foreach (var target in targets)
		{
			float priority = this.targetPriority(target);
			if (priority <= bestPriority)
			{
				continue;
			}
			prefered = target;
			bestPriority = priority;
		}

		return prefered;
	}

	private ICharacterTarget[] findNearbyTargets()
	{
		this.resetAllocatedColliders();
		int count = Physics2D.OverlapCircleNonAlloc(this.Position, this.targetAquiringRange, this.allocedCollider2Ds, this.targetLayers.value);
		List<ICharacterTarget> possibleTargets = this.tmpTargetList;
		possibleTargets.Clear();
		for (int i = 0; i < count; i++)
		{
			Collider2D col = this.allocedCollider2Ds[i];
			var target = col.GetComponent<ICharacterTarget>();

		    // Equals(null) also catches a destroyed Unity component that is still referenced
		    // through the interface.
		    if (target == null || target.Equals(null))
		    {
                continue;
		    }

            bool validHandler = false;
			// A candidate stays only if at least one handler is both responsible for it and finds
			// it valid.
			foreach (ITargetHandler handler in this.targetHandlers)
			{
				if(!handler.IsResponsibleFor(target) || !handler.IsValidTarget(target)){
					continue;
				}
				validHandler = true;
				break;
			}
			if(!validHandler){
				continue;
			}

			possibleTargets.Add(target);
		}

		return possibleTargets.ToArray();
	}

	/// <summary>
	/// Returns the highest priority among responsible handlers, or float.MinValue when none is
	/// responsible.
	/// </summary>
	private float targetPriority(ICharacterTarget target)
	{
		float priority = float.MinValue;
		foreach (ITargetHandler handler in this.targetHandlers)
		{
			if (!handler.IsResponsibleFor(target))
			{
				continue;
			}
			float handlerPriority = handler.GetPriority(target);
			if (handlerPriority < priority)
			{
				continue;
			}
			priority = handlerPriority;
		}
		return priority;
	}

	private ITargetHandler HandlerForTarget(ICharacterTarget target)
	{
		ITargetHandler bestHandler = null;
		float priority = float.MinValue;
		foreach (ITargetHandler handler in this.targetHandlers)
		{
			if (!handler.IsResponsibleFor(target))
			{
				continue;
			}
			float handlerPriority = handler.GetPriority(target);
			// Strict comparison, so on a tie the first handler in component order handles the
			// target. Returns null if no handler is responsible.
			if (handlerPriority <= priority)
			{
				continue;
			}
			bestHandler = handler;
			priority = handlerPriority;
		}
		return bestHandler;
	}

	// Update is called once per frame
	void Update ()
	{
		// The target counts as alive only while the interface is non-null, not destroyed and its
		// GameObject is active. Otherwise a physics scan runs on every frame until a target is
		// found.
		if (this.currentTarget != null && !this.currentTarget.Equals(null) && this.currentTargetGO != null && this.currentTargetGO.activeInHierarchy)
		{
			this.handleTarget(this.currentTarget);
		}
		else
		{
			this.ReEvaluateTarget();
		}
		
		// Running adds 2, e.g. 0.8 becomes 2.8.
		pathfinder.maxSpeed = movementSpeedFactor + (IsRunning ? 2f : 0f);
	}

	public void ReEvaluateTarget()
	{
		this.currentTarget = this.mostImportantTarget();
		// currentTargetGO is set only when the target is a MonoBehaviour. A target that is not one
		// leaves it null, so Update re-evaluates every frame.
		this.currentTargetGO = (this.currentTarget as MonoBehaviour == null) ? null : (this.currentTarget as MonoBehaviour).gameObject;
		if (this.currentTarget != null)
		{
			this.MoveTowardsTarget(this.currentTarget);
		}
		// The repath is forced even when no target was found.
		pathfinder.ForceRepath();
	}

	void LateUpdate()
	{
		if (this.Character.Stats.IsDead)
		{
			this.die();
		}
	}

	private void die()
	{
		if (deathSound != null)
		{
			GameObjectSingleton<SoundSpawner>.Instance.PlaySound(deathSound, myTransform.position);
		}
		
		GameObject.Destroy(gameObject);
	}

	/// <summary>
	/// With no responsible handler the target is kept and nothing happens. An invalid target is
	/// cleared so the next Update picks a new one.
	/// </summary>
	private void handleTarget(ICharacterTarget target)
	{
		var handler = this.HandlerForTarget(target);
		if (handler == null)
		{
			return;
		}
		if (!handler.IsValidTarget(target))
		{
			this.clearTarget();
			return;
		}
		handler.Handle(target);
	}

	private void clearTarget()
	{
		this.currentTarget = null;
		this.currentTargetGO = null;
	}

	private AIPathDD pathfinder;

	public void MoveTowardsTarget(ICharacterTarget target)
	{
		this.MoveTowards(target.Position);
	}

	public void MoveTowards(Vector3 positon)
	{
		// Destinations within 0.1 of the current one are ignored, leaving canMove and repathRate
		// unchanged.
		if (Vector3.Distance(pathfinder.destination,positon) <= 0.1f)
		{
			return;
		}

		pathfinder.canMove = true;
		pathfinder.destination = positon;

		float distance = Vector3.Distance(pathfinder.destination, myTransform.position);
	    
		// Repaths about every half of the travel time, kept between 0.5 and 5 s. For example, 12
		// units at maxSpeed 1.5 gives 4 s, and 40 units gives 13.3 s, clamped to 5.
		pathfinder.repathRate = Mathf.Clamp(distance/2f / pathfinder.maxSpeed, .5f, 5f);
	}

	private Transform myTransform;

 	public Vector3 ChooseRandomTargetPosition()
	{
		// Offsets up to 10 units on each axis, snaps the point with
		// PathfindingHelper.ClosestPosition and stores it for MoveTowardsRandomTarget.
		randomTargetPosition = PathfindingHelper.ClosestPosition(myTransform.position + new Vector3(Random.Range(-10f, 10f), Random.Range(-10f, 10f)));
		return randomTargetPosition;
	}

	public void MoveTowardsRandomTarget()
	{
		// Uses the last chosen point, which is Vector3.zero until ChooseRandomTargetPosition has
		// run.
		this.MoveTowards(randomTargetPosition);
	}

	public void Stay(){
		// Only stops movement; the next MoveTowards call that changes the destination turns it
		// back on.
		pathfinder.canMove = false;
	}

	#region IDamageable implementation
	public Vector3 Position
	{
		get
		{
			return this.myTransform.position;
		}
	}
	#endregion

	public int Priority
	{
		get
		{
			return 2;
		}
	}
}
