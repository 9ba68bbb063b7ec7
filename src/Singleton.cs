/*
 * Instance stays null until Initialize creates T and runs Init. A second Initialize logs an error
 * and replaces the instance, and Destroy runs Cleanup before clearing it.
 */
using UnityEngine;

public class Singleton<T> where T : Singleton<T>, new()
{
	public static T Instance
	{
		get
		{		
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
