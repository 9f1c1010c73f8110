using UnityEngine;

/// <summary>
/// The active T of the current scene, found when first asked and again once that one is destroyed.
/// </summary>
public class SingletonOneScene<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
