using PS.OptimizationTools;

/// <summary>
/// The scene's shared pool for explosions, shells and menu zombies.
/// </summary>
public class DDPoolFactory : GameObjectSingleton<DDPoolFactory>
{
    private GameObjectPool pool;

    protected override bool dontDestroyOnLoad
    {
        get { return false; }
    }

    public GameObjectPool Pool
    {
        get
        {
            if (pool == null)
            {
                pool = gameObject.AddComponent<GameObjectPool>();
            }
            return pool;
        }
    }
}
