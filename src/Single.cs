using UnityEngine;

/// <summary>
/// Base of the game's managers. ins is the live instance, else the one in the scene, else a new
/// object named after T carrying the component; it is kept across scene loads.
/// </summary>
public class Single<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _ins;

    public static T ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = FindObjectOfType<T>();
                if (_ins == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    _ins = obj.AddComponent<T>();
                }
                DontDestroyOnLoad(_ins.gameObject);
            }
            return _ins;
        }
    }
}
