/*
 * Instance caches the first T found in the scene. Awake destroys any GameObject whose T is not
 * that cached one, so only one survives.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();                
            }
            return _instance;
        }
    }

    /// <summary>
    /// Subclasses that override this must call base.Awake to keep the duplicate check.
    /// </summary>
    public virtual void Awake()
    {
        if (Instance != this)
        {
            Debug.LogWarning("Attempted to spawn more then one singleton object. destroying new instance of " + gameObject
                 + "\nIf you would like more than one instance, ensure that the class you have written " +
                 "does not Inherit from a Singleton class.");
            Destroy(gameObject);
        }
    }


}
