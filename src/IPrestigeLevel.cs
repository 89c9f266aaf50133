/*
 * Exposes the current prestige level and an int event raised when it changes.
 */
using System;

public interface IPrestigeLevel
{
    int CurrentPrestigeLevel { get; }
    event Action<int> PrestigeLevelChanged;
}
