/*
 * A character target that, while active, scans for characters every half second. It switches
 * itself off once the number in range equals the number of living characters, or when a new wave
 * starts. When characters leave between scans, those from the previous scan that are now farther
 * than three quarters of the radius pick a new target.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class RegroupToken : MonoBehaviour, ICharacterTarget {

    [SerializeField]
    private LayerMask characterLayerMask;

    public float Radius {
        get {
            return 3f;
        }
    }

    public bool Active {
        get {
            return enabled && gameObject.activeSelf;
        }
    }

    public Vector3 Position {
        get {
            return myTransform.position;
        }
    }

    private RAGameManager gameManager;
    private Transform myTransform;
    private CharacterBehaviour[] charactersInLastCheck;

    private void Awake() {
        myTransform = transform;
        gameManager = FindObjectOfType<RAGameManager>();
        gameManager.WaveStarted += resetOnNewWave;
        // Deactivating in Awake keeps the object off, so OnEnable and the scan start only after
        // Activate.
        Deactivate();
    }

    private void resetOnNewWave(int wave) {
        Deactivate();
    }

    private void OnEnable() {
        StartCoroutine(checkForCharacters());
    }

    private IEnumerator checkForCharacters() {
        var wait = new WaitForSeconds(0.5f);

        while (true) {
            var collidersInRange = Physics2D.CircleCastAll(myTransform.position, Radius, Vector2.zero, 10f, characterLayerMask.value);
            var charactersInRange = collidersInRange.Select(c => c.collider.GetComponent<CharacterBehaviour>()).Where(c => c != null).ToArray();

            forceGoingAwaySurvivorsToReevaluate(charactersInRange);
            var charNum = charactersInRange.Length;
            if (charNum > 0) {
                var playableChars = GameSettingsFactory.Instance.Characters.Count(c => !c.Stats.IsDead);
                if (charNum == playableChars) {
                    Deactivate();
                    // The scan ends here; the next Activate enables the object again, and OnEnable
                    // starts a new scan.
                    yield break;
                }
            }
            yield return wait;
        }
    }

    private void forceGoingAwaySurvivorsToReevaluate(CharacterBehaviour[] charactersInRange) {
        if(charactersInLastCheck != null) {
            if(charactersInRange.Length < charactersInLastCheck.Length) {
                foreach (var character in charactersInLastCheck) {
                    // Radius 3 gives a 2.25-unit threshold; characters still near the token keep
                    // their target.
                    if(character != null && !character.Equals(null) && Vector3.Distance(character.Position, Position) > (Radius * 0.75f)) {
                        character.ReEvaluateTarget();
                    }
                }
            }
        }
        charactersInLastCheck = charactersInRange;
    }

    public void Activate(Vector3 position) {
        // Clearing the last scan prevents a comparison against the old location, and keeping z
        // means only the 2D position changes.
        charactersInLastCheck = null;
        position.z = myTransform.position.z;
        myTransform.position = position;
        gameObject.SetActive(true);
    }

    public void Deactivate() {
        charactersInLastCheck = null;
        gameObject.SetActive(false);
    }

}
