/*
 * Component singleton that creates a GameObject named after T on first access and clears the
 * reference when that component is destroyed. Static fields exist once per closed generic type, so
 * each T has its own instance and quitting flag.
 */
using UnityEngine;
using System.Collections;

public class LazySingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static bool ApplicationQuitting
	{
		get
		{
			return s_applicationQuitting;
		}
	}
	
	public static T Instance
	{
		get
		{
			// Once any instance of this T has received OnApplicationQuit, Instance returns null
			// instead of creating objects during shutdown.
			if (s_instance == null && !s_applicationQuitting)
			{
				GameObject managedObject = new GameObject();
				managedObject.name = typeof(T).ToString();
				s_instance = managedObject.AddComponent<T>();
			}
			
			return s_instance;
		}
	}
	
    private static IEnumerator WaitAFrame()
    {
        yield return new WaitForEndOfFrame();
        GameObject singletonGroup = GameObject.FindGameObjectWithTag("Singleton");
        if (singletonGroup != null)
        {
            s_instance.transform.parent = singletonGroup.transform;
        }
    }
    
    public virtual void OnDestroy()
    {
        if (s_instance == this)
        {
            s_instance = null;
        }
    }	
	
	public virtual void OnApplicationQuit()
	{
		s_applicationQuitting = true;
	}
	
	private static T s_instance;
	private static bool s_applicationQuitting = false;
}
