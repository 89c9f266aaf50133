/*
 * Keeps one child visual matching the Upgradable's level. Start subscribes to upgrades and shows
 * the current level at once. Each change destroys the previous visual and picks the entry with the
 * highest StartUpgradeLevel not above the level. It instantiates that entry under this transform,
 * scales it to zero and back to one, and then asks GraphUpdateManager to update the bounds taken
 * from boundSpecifier. ChangeRepresentationForLevel lets other code show any level directly.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class UpgradeRepresentation : MonoBehaviour
{
    private GameObject currentRepresentation;
    [SerializeField] private RepresentationPrefabStart[] representations;
    [SerializeField] private Upgradable upgradable;
    [SerializeField] private SpriteRenderer boundSpecifier;


    public void ChangeRepresentationForLevel(int level)
    {
        showRepresentation(level);
    }


    private void Start()
    {
        upgradable.WasUpgraded += Upgradable_WasUpgraded;

        Upgradable_WasUpgraded(upgradable.CurrentLevel);
    }


    private void Upgradable_WasUpgraded(int level)
    {
        showRepresentation(level);
    }


    private void showRepresentation(int level)
    {
        if (currentRepresentation != null)
        {
            Destroy(currentRepresentation);
        }

        var rep = representations.Where(r => r.StartUpgradeLevel <= level).OrderByDescending(r => r.StartUpgradeLevel)
            .FirstOrDefault();

        // If no entry starts at or below the level, the old visual is still gone and nothing
        // replaces it.
        if (rep == null)
        {
            return;
        }

        currentRepresentation = Instantiate(rep.RepresentationPrefab, transform);

        currentRepresentation.transform
            .DOScale(Vector3.zero, .5f)
            .SetEase(Ease.InOutBack)
            .OnComplete(() =>
            {
                currentRepresentation.transform
                    .DOScale(Vector3.one, .5f)
                    .SetEase(Ease.InOutBack)
                    .OnComplete(() =>
                    {
                        // The bounds are read only after both scale tweens finish.
                        GameObjectSingleton<GraphUpdateManager>.Instance.UpdateBounds(boundSpecifier.bounds);
                    });
            });
    }


    [Serializable]
    public class RepresentationPrefabStart
    {
        public GameObject RepresentationPrefab;
        public int StartUpgradeLevel;
    }
}
