using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Score of the current game: looted scrap counts one point, looted parts ten, as parts are worth
/// about ten scrap (compare the TV reward). Loading the "Game" scene starts a new game at zero.
/// </summary>
public class GameSessionStats
{
    private const int pointsPerPart = 10;

    public long Points { get; private set; }

    public event Action<long> PointsChanged;

    public GameSessionStats()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "Game")
            {
                setPoints(0);
            }
        };
    }

    public void AddLootedParts(long parts)
    {
        setPoints(Points + parts * pointsPerPart);
    }

    public void AddLootedScrap(int scrap)
    {
        setPoints(Points + scrap);
    }

    private void setPoints(long points)
    {
        Points = points;
        if (PointsChanged != null)
        {
            PointsChanged(Points);
        }
    }
}
