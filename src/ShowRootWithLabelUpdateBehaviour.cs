using UnityEngine;

/// <summary>
/// Re-raises the animation's end as its own AnimationEnded event, with this as sender and empty
/// arguments. It also passes a firmware updater through to the progress label.
/// </summary>
public class ShowRootWithLabelUpdateBehaviour : AbstractShowRootBehaviour<ShowRootWithLabelUpdateBehaviour>
{
	[SerializeField]
	private UpdateFirmwareProgressLabelBehaviour _firmwareProgress;

	[SerializeField]
	private AfterEffectAnimation _animation;

	public event System.EventHandler<System.EventArgs> AnimationEnded;
	
	/// <summary>
	/// This property is write-only. It needs _firmwareProgress assigned, and a null value throws
	/// inside the label's own setter.
	/// </summary>
	public FirmwareUpdaterBehaviour FirmwareUpdater
	{
		set
		{
			_firmwareProgress.FirmwareUpdater = value;
		}
	}

	void Awake()
	{
		_animation.AnimationEnded += HandleAnimationEnded;
	}

	void OnDestroy()
	{
		if(_animation != null)
		{
			_animation.AnimationEnded -= HandleAnimationEnded;
		}
	}

	void HandleAnimationEnded (object sender, AnimationEventArgs e)
	{
		if(AnimationEnded != null)
		{
			AnimationEnded(this, System.EventArgs.Empty);
		}
	}
}
