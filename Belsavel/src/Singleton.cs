/*
 * Lazy singleton base for MonoBehaviours. Instance returns the cached component, or else finds one
 * already in the scene. Failing that, it creates a new GameObject with the component, keeps it
 * across scene loads and parents it under a shared object named Singletons. Access to Instance is
 * serialized by a static lock.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public Singleton() { }
    // Lock object that locks multithreaded access to instance member
    private static object _lock = new object();
    protected static bool dontDestroyOnLoad = false;

    /// <summary>
    /// Static fields are per closed generic type, so each T has its own instance, lock and cached
    /// parent reference.
    /// </summary>
    private static T _instance;


    private static GameObject _parentSingleton;

    // LazyLoaded singleton instance.
    // Guaranteed to be created only once at first accesss.
    public static T Instance
    {
        get
        {
            lock (_lock)
            {
                // Unity's overloaded == treats a destroyed component as null, so a destroyed
                // instance is looked up again.
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));

                    // With more than one instance in the scene, the first one found is cached and
                    // returned without creating anything.
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }

                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();

                        // Add Component
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T).ToString();
                        // DontDestroyOnLoad is applied while the new object is still a root; it is
                        // reparented afterwards under the parent, which is also kept across loads.
                        DontDestroyOnLoad(singleton);

                        if (_parentSingleton == null)
                        {
                            // Reuses a scene object named Singletons if one exists, so all
                            // singleton types share one parent.
                            _parentSingleton = GameObject.Find("Singletons");
                            if (_parentSingleton == null)
                            {
                                _parentSingleton = new GameObject("Singletons");
                            }
                            DontDestroyOnLoad(_parentSingleton);
                        }

                        singleton.transform.SetParent(_parentSingleton.transform);
                    }
                }
                return _instance;
            }
        }
    }

    protected virtual void OnDestroy()
    {
    }
}
