/*
 * Draws one objective from every subsource except one that may be skipped for a single draw,
 * returns the draw with the lowest Difficulty and records its subsource in LastSource. Lookup,
 * ignore lists and initialization are passed on to each subsource.
 */
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;

[UsedImplicitly]
[CreateAssetMenu(menuName = "RA/Objectives/Composite Source")]
public class CompositeObjectiveSource : ScriptableObject, ICompositeObjectiveSource, IGameObjectiveSource, IIgnoreSubsource
{
    IGameObjectiveSource sourceToIgnoreOnNextDraw;
    public IGameObjective GetNextObjective()
    {
        // Compared by reference, so only the exact instance passed to IgnoreOnNextDraw is left
        // out.
        var subsources = subSources.Where(s => (object)s != (object)sourceToIgnoreOnNextDraw).ToArray();
        if (subsources.Length == 0)
            return null;
        var drawn = subsources.Select(s => new { source = s, obj = s.GetNextObjective() });
        // Every remaining subsource is asked to draw, and OrderBy is stable, so with difficulties
        // 3, 1, 1 the second subsource's objective wins.
        var weighted = drawn.Where(o => o.obj != null).OrderBy(o => o.obj.Difficulty);
        var fitting = weighted.FirstOrDefault();
        // When nothing is drawn, the skip is kept for the next call.
        if (fitting == null)
            return null;
        var fittingSource = fitting.source;
        // Only ignore next-draw on next draw
        sourceToIgnoreOnNextDraw = null;
        LastSource = fittingSource;
        return fittingSource != null ? fitting.obj : null;
    }

    public IGameObjective FindObjective(string Id)
    {
        // Subsources are queried in array order, and the search stops at the first non-null
        // result.
        return subSources.Select(s => s.FindObjective(Id)).FirstOrDefault(s => s != null);
    }

    public void Ignore(string[] objectives)
    {
        foreach (var source in subSources)
            source.Ignore(objectives);
    }

    public void Initialize()
    {
        foreach (var source in subSources)
            source.Initialize();
    }

    public void IgnoreOnNextDraw(IGameObjectiveSource source)
    {
        sourceToIgnoreOnNextDraw = source;
    }

    [SerializeField] public string id;
    [SerializeField] SimpleObjectiveSource[] subSources;
    public IGameObjectiveSource[] Sources { get { return subSources; } }
    public IGameObjectiveSource LastSource { get; private set; }
}
