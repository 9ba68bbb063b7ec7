/*
 * Plain-class singleton created on the first read of Instance. Init runs right after construction
 * and Cleanup runs on Destroy, after which the next read builds a fresh instance.
 */
using UnityEngine;

public class LazySingleton<T> where T : LazySingleton<T>, new() 
{
	public static T Instance
	{
		get 
		{
			if (s_instance == null)
			{
				Initialize();
			}
			
			return s_instance;
		}
	}
	
	public static void Initialize()
	{
		if (s_instance != null)
		{
			Debug.LogError("Double initializing singleton!!!");
		}
		
		s_instance = new T();
		s_instance.Init();
	}
	
	public static void Destroy()
	{
		if (s_instance != null)
		{
			s_instance.Cleanup();
			s_instance = null;
		}
	}
	
	protected virtual void Init() 
	{
	}
	
	protected virtual void Cleanup() 
	{
	}

	private static T s_instance = null;
}
