using SplatterSystem;

/// <summary>
/// Gives the scene's blood splatter manager, adding one here if the scene has none.
/// </summary>
public class MeshSplatterFactory : GameObjectSingleton<MeshSplatterFactory>
{
    private MeshSplatterManager meshSplatterManager;

    protected override bool dontDestroyOnLoad
    {
        get { return false; }
    }

    public MeshSplatterManager MeshSplatterManager
    {
        get
        {
            if (meshSplatterManager == null)
            {
                meshSplatterManager = FindObjectOfType<MeshSplatterManager>();
                if (meshSplatterManager == null)
                {
                    meshSplatterManager = gameObject.AddComponent<MeshSplatterManager>();
                }
            }
            return meshSplatterManager;
        }
    }
}
