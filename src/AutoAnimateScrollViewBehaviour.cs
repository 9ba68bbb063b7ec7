/*
 * Animates the object's local position from an offset start back to a resting position over
 * m_duration seconds, with the curve's value mapping elapsed time to progress. Start records the
 * resting position and, when m_scrollOnStart is set, moves the object far off before scrolling.
 * Each Scroll call starts a new coroutine that waits one frame, offsets its start by half the
 * scroll view's bounds on the movement axis, then lerps back to the resting position.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UIScrollView))]
public class AutoAnimateScrollViewBehaviour : MonoBehaviour
{
	[SerializeField]
	private float m_duration = 1f;
	[SerializeField]
	private bool m_scrollOnStart;
	[SerializeField]
	private AnimationCurve m_interpolationCurve;

	private UIScrollView m_scrollView;
	/// <summary>
	/// The resting position that every scroll ends on; Scroll(Vector3) replaces it.
	/// </summary>
	private Vector3 m_originalPosition;

	void Start()
	{
		m_originalPosition = transform.localPosition;

		m_scrollView = GetComponent<UIScrollView>();
		if (m_scrollOnStart)
		{
			Vector3 position = m_originalPosition;
			// This jump only lasts until the coroutine's first move, because the coroutine
			// computes its own start from m_originalPosition and not from this position.
			position.x += 10000f;
			position.y -= 10000f;
			transform.localPosition = position;

			Scroll();
		}
	}

	public void Scroll()
	{
		StartCoroutine(ScrollCoroutine());
	}

	public void Scroll(Vector3 toPosition)
	{
		m_originalPosition = toPosition;
		Scroll();
	}

	private IEnumerator ScrollCoroutine()
	{
		Vector3 startPosition = m_originalPosition;
		// Wait for the bounds to be calculated properly.
		yield return null;
		if (m_scrollView.movement == UIScrollView.Movement.Horizontal)
		{
			// Example: with Horizontal movement and bounds 400 wide, the start is the resting x
			// plus 200.
			startPosition.x += m_scrollView.bounds.size.x / 2f;
		}
		else
		{
			startPosition.y -= m_scrollView.bounds.size.y / 2f;
		}

		float t = 0f;
		// If m_duration is 0 or less, no frame is animated and the position is left where it was.
		while (t < m_duration)
		{
			t += Time.deltaTime;
			float interpolatedValue = m_interpolationCurve.Evaluate(t / m_duration);
			transform.localPosition = Vector3.Lerp(startPosition, m_originalPosition, interpolatedValue);
			yield return null;
		}
	}
}
