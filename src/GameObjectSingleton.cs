using UnityEngine;

/// <summary>
/// Scene-wide single component: Instance is the scene's T, or a new GameObject carrying one. It is kept
/// across scene loads unless the subclass turns dontDestroyOnLoad off.
/// </summary>
public class GameObjectSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                var singleton = instance as GameObjectSingleton<T>;
                if (singleton != null && singleton.dontDestroyOnLoad)
                {
                    DontDestroyOnLoad(instance.gameObject);
                }
            }
            return instance;
        }
    }

    protected virtual bool dontDestroyOnLoad
    {
        get { return true; }
    }

    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
