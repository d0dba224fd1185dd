/*
 * Base for components that must exist once and survive scene loads: the first instance to wake
 * registers itself, runs Initialize and is kept across scenes, while any later copy destroys its
 * own game object.
 */
using UnityEngine;

public abstract class Singleton <T_TYPE> : MonoBehaviour where T_TYPE : Singleton<T_TYPE>
{
    private static T_TYPE _instance;
    
    
    public static T_TYPE GetInstance ()
    {
        // When nothing is registered yet, looks up a scene object of type T on demand.
        if (Singleton<T_TYPE>._instance == null)
        {
            Singleton<T_TYPE>._instance = FindObjectOfType (typeof (T_TYPE)) as T_TYPE;
            
        }
        
        return Singleton<T_TYPE>._instance;
    }
    
    protected abstract void Initialize();
    
    private void Awake()
    {   
        var cinstance = Singleton<T_TYPE>.GetInstance();
        
        if(cinstance == null) 
            cinstance = this as T_TYPE;
        
        // FindObjectOfType may return this object itself, in which case it becomes the instance.
        if(cinstance != (this as T_TYPE))
        {
            Object.Destroy(gameObject);
            return;
        }
        
        Singleton<T_TYPE>._instance = cinstance;
        Initialize();
        DontDestroyOnLoad(gameObject);
    }
}
