using UnityEngine;

/// <summary>
/// Keeps one instance of T reachable through Instance across scene loads; a later copy, such as the
/// one in the main menu scene loaded again, destroys itself.
/// </summary>
public class SingletionBase<T> : MonoBehaviour where T : SingletionBase<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = (T)this;
        DontDestroyOnLoad(gameObject);
    }
}
