using Oval;
using SpheroUnityPlugin;
using SpheroUnityPlugin.Language;
using UnityEngine;

/// <summary>
/// Holds the robot's Oval programs and hands them to the initializer of each connection, relaying
/// its OvalInitialized.
/// </summary>
public class OvalInitializerBehaviour : MonoBehaviour
{
	[SerializeField]
	private TextAsset[] _programs = new TextAsset[0];

	private IOvalInitializer _ovalInitializer;

	public event OvalQueueEmptiedDelegate OvalInitialized;

	/// <summary>
	/// A previous initializer is destroyed, as it belongs to an earlier connection.
	/// </summary>
	public IOvalInitializer OvalInitializer
	{
		set
		{
			Release();
			_ovalInitializer = value;
			var programs = new string[_programs.Length];
			for (int i = 0; i < _programs.Length; i++)
			{
				programs[i] = _programs[i].text;
			}
			_ovalInitializer.Programs = programs;
			_ovalInitializer.OvalInitialized += HandleOvalInitialized;
		}
	}

	public void InitializeOval()
	{
		_ovalInitializer.InitializeOval();
	}

	void OnDestroy()
	{
		Release();
	}

	private void Release()
	{
		if (_ovalInitializer != null)
		{
			_ovalInitializer.OvalInitialized -= HandleOvalInitialized;
			_ovalInitializer.Destroy();
		}
	}

	private void HandleOvalInitialized(IRobot robot)
	{
		if (OvalInitialized != null)
		{
			OvalInitialized(robot);
		}
	}
}
