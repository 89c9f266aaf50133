using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Counts the living game characters against all of them and tells when the count changes.
/// </summary>
public class SurvivorManager : MonoBehaviour
{
    public int NumberOfActiveSurvivors { get; private set; }

    public int MaxNumberOfSurvivors
    {
        get { return GameSettingsFactory.Instance.Characters.Count; }
    }

    public event Action NumbersChanged;

    private void Awake()
    {
        NumberOfActiveSurvivors = countActive();
    }

    private void Update()
    {
        int active = countActive();
        if (active == NumberOfActiveSurvivors)
            return;

        NumberOfActiveSurvivors = active;
        if (NumbersChanged != null)
            NumbersChanged();
    }

    private static int countActive()
    {
        return GameSettingsFactory.Instance.Characters.Count(c => !c.Stats.IsDead);
    }
}
