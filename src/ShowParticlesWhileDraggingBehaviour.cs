/*
 * Enables a trail renderer and plays a particle system while a drag touch is held, and disables
 * and stops them when it ends.
 */
using UnityEngine;

public class ShowParticlesWhileDraggingBehaviour : MonoBehaviour 
{
	#region Fields
	
	[SerializeField] ParticleSystem _particles;
	[SerializeField] TrailRenderer _trailRenderer;
	[SerializeField] DragTouchBehaviour _dragTouchBehaviour;
	[SerializeField] TweenWhenDraggingBehaviour _tweenBehaviour;
	
	#endregion
	
	#region First call
	void Awake()
	{
		_dragTouchBehaviour.TouchStarted += HandleTouchStarted;
		_dragTouchBehaviour.TouchEnded += HandleTouchEnded;
	}
	
	void Start()
	{
		// Running this in Start keeps the trail hidden from the first frame until a touch begins.
		_trailRenderer.enabled = false;
	}
	
	#endregion
	
	#region Event Handlers
	
	void HandleTweenDidFinish (object sender, System.EventArgs e)
	{
	}
	
	void HandleTouchEnded (object sender, PositionEventArgs e)
	{
		_trailRenderer.enabled = false;
		_particles.Stop ();
	}
	
	void HandleTouchStarted (object sender, PositionEventArgs e)
	{
		_trailRenderer.enabled = true;
		_particles.Play();
	}
	
	#endregion
}
