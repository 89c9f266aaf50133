/*
 * Listens to the IDamagable on the same GameObject and, for every hit, plays each configured
 * take-damage sound at the object's position. It also spawns a blood splatter in one of the
 * PixelExplosion colors, with branch counts that scale with damage. The handler is removed in
 * OnDestroy.
 */
using System.Collections;
using SplatterSystem;
using UnityEngine;

public class DamageRepresentation : MonoBehaviour
{
    [SerializeField]
    private PixelExplosion _pixelExplosion;
    [SerializeField]
    private VariableSound[] takeDamageSounds;

    private MeshSplatterManager splatterManager;
    private IDamagable myDamagable;

    private Transform myTransform;

    [SerializeField] private int bloodMultiplier = 1;

    private void Start()
    {
	    myTransform = transform;
	    myDamagable = GetComponent<IDamagable>();
	    if (myDamagable != null)
	    {
		    myDamagable.ReceivedDamage += TakeDamage;
	    }

        splatterManager =
        GameObjectSingleton<MeshSplatterFactory>.Instance.MeshSplatterManager;
    }

    private void OnDestroy()
    {
	    if (myDamagable != null)
	    {
		    myDamagable.ReceivedDamage -= TakeDamage;
	    }
    }

    public void TakeDamage(IDamagable damagable, Damage damage)
    {
		Vector3 pos = myTransform.position;

		if (takeDamageSounds != null)
		{
			foreach (var sound in takeDamageSounds)
			{
				GameObjectSingleton<SoundSpawner>.Instance.PlaySound(sound, pos);
			}
		}

        // Damage is clamped to 0–100 and then scaled to 0–1, multiplied by bloodMultiplier, 6 (7
        // for children) and a random 0.8–1.25, and by 1.3 for a fatal hit. For example, 50 damage
        // gives a mean near 3 branches. These are the manager's shared default settings, so each
        // hit overwrites them.
        splatterManager.defaultSettings.numBranchesMean = (damagable.IsCompletelyDamaged ? 1.3f:1f)*Mathf.Clamp(damage.damage, 0, 100) / 100 * bloodMultiplier * 6 * Random.Range(.8f, 1.25f);
        splatterManager.defaultSettings.branchChildrenMean = (damagable.IsCompletelyDamaged ? 1.3f:1f)*Mathf.Clamp(damage.damage, 0, 100) / 100 * bloodMultiplier * 7 * Random.Range(.8f, 1.25f);

        // A zero direction spawns an undirected splatter.
        if (Vector3.Distance(Vector3.zero, damage.direction) == 0)
        {
            splatterManager.Spawn(pos, _pixelExplosion.possibleColors[Random.Range(0, _pixelExplosion.possibleColors.Length)]);
        }
        else
        {
            splatterManager.Spawn(pos, damage.direction, _pixelExplosion.possibleColors[Random.Range(0, _pixelExplosion.possibleColors.Length)]);
        }
	}

    /// <summary>
    /// Plays the sounds one after another, 0.3 s apart.
    /// </summary>
    private IEnumerator PlaySounds()
    {
        if (takeDamageSounds == null)
        {
            yield break;
        }

        int i = 0;
        WaitForSeconds delay = new WaitForSeconds(0.3f);
        while (i < takeDamageSounds.Length)
        {
            GameObjectSingleton<SoundSpawner>.Instance.PlaySound(takeDamageSounds[i], transform.position);
            i++;
            yield return delay;
        }
    }


}
