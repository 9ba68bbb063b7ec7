/*
 * Scene-placed singleton that registers itself in Awake. OnDestroy clears the reference only when
 * this component is the current instance. Overrides must call the base methods to keep Instance
 * right.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance
	{
		get
		{	
			return s_instance;
		}
	}
    
    public virtual void Awake()
    {
        if (s_instance != null)
        {
            Debug.LogError("Singleton<" + typeof(T) + "> already exists!");
        }
        
        s_instance = this as T;
    }

	public virtual void OnDestroy()
	{
		if (s_instance == this)
		{
			s_instance = null;
		}
	}
        
    private static T s_instance = null;
}
