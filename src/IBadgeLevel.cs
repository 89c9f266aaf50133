using System;

/// <summary>
/// A level a badge shows (user level or prestige level).
/// </summary>
public interface IBadgeLevel
{
    int BadgeLvl { get; }
    event Action BadgeLevelChanged;
}
