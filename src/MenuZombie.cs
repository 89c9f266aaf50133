using UnityEngine;

public class MenuZombie : MonoBehaviour
{
	private bool destinationSet;

	private float destinationX;

	private Transform myTransform;

	[SerializeField]
	private float maxSpeed = 4.5f;

	[SerializeField]
	private float minSpeed = 3.5f;

	private Vector2 walkDirection;

	private float walkingSpeed;

	private bool walkLeft;

	public bool WalkLeft
	{
		get
		{
			return walkLeft;
		}
		set
		{
			walkLeft = value;
			walkDirection = ((!WalkLeft) ? (-Vector2.left) : Vector2.left);
			// A zombie walking left has a negative scale.x, whatever a reused one faced before.
			// myTransform is set in Awake, so this setter must not run before Awake.
			Vector3 localScale = myTransform.localScale;
			localScale.x = walkLeft ? -Mathf.Abs(localScale.x) : Mathf.Abs(localScale.x);
			myTransform.localScale = localScale;
		}
	}

	public float DestinationX
	{
		get
		{
			return destinationX;
		}
		set
		{
			destinationX = value;
			destinationSet = true;
		}
	}

	private void Awake()
	{
		myTransform = base.transform;
	}

	private void Start()
	{
		walkingSpeed = UnityEngine.Random.Range(minSpeed, maxSpeed);
	}

	private void Update()
	{
		myTransform.Translate(walkDirection * walkingSpeed * Time.deltaTime);
		// Despawns once past the destination in the walking direction; without DestinationX it
		// walks forever.
		if (destinationSet && ((walkLeft && myTransform.position.x < destinationX) || (!walkLeft && myTransform.position.x > destinationX)))
		{
			GameObjectSingleton<DDPoolFactory>.Instance.Pool.ReturnInstance(myTransform);
		}
	}
}
