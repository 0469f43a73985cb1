/*
 * Gives each component type T one cached instance. The cached one is reused; otherwise one is
 * found in the scene, or a GameObject named after T is created and kept across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonoSingleton<T> : MonoBehaviour where T : Component 
{
    private static T _instance;

    public static T GetInstance()
    {
        if (MonoSingleton<T>._instance == null)
        {
            MonoSingleton<T>._instance = GameObject.FindObjectOfType<T>();
            if (MonoSingleton<T>._instance == null)
            {
                GameObject obj = new GameObject(typeof(T).Name);
                MonoSingleton<T>._instance = obj.AddComponent<T>();
                GameObject.DontDestroyOnLoad(obj);
            }
        }
        return MonoSingleton<T>._instance;
    }
}
