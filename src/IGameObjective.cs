/*
 * An objective with id, difficulty, description and progress. It is started, reports progress by
 * event and is cleaned up.
 */
using System;

public interface IGameObjective
{
    string Id { get; }
    int Difficulty { get; }
    string Description { get; }
    float Progress { get; }
    bool Completed { get; }
    event Action<IGameObjective> ProgressChanged;
    void StartObjective();
    void CleanUp();
}
