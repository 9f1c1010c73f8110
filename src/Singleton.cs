using UnityEngine;

/// <summary>
/// The active T of the scene, or, when there is none, a new GameObject with a T, kept from then on.
/// </summary>
public class Singleton<T> : SingletonOneScene<T> where T : MonoBehaviour
{
    public static T PublicInstance
    {
        get
        {
            if (Instance == null)
            {
                new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return Instance;
        }
    }
}
