/*
 * A menu slot item that moves along its local x axis and recolors itself for the active or
 * inactive state. Scroll sets x directly. Snap stops any running animation, starts an eased
 * coroutine toward the destination and replays the context's pressed tween. Awake caches the
 * transform that Position relies on.
 */
using System.Collections;
using UnityEngine;

namespace MainMenu.Behaviours
{
	public class ScrollingSlotItemBehaviour : MonoBehaviour, ISlottable
	{
		#region Unity inspector serialized members
		
		[SerializeField]
		private MenuContext _context;
		
		[SerializeField]
		private UISprite _buttonSprite;

		[SerializeField]
		private UISprite _iconSprite;

		#endregion

		#region Member variables

		private Transform _transform;

		private Coroutine _animateRoutine;

		private bool _isActive;

		#endregion
		
		#region Setters and Getters

		public MenuContext Context
		{
			get
			{
				return _context;
			}
			set
			{
				_context = value;
			}
		}

		/// <summary>
		/// Snap duration in seconds; when it is zero or negative the loop never runs and the item
		/// jumps straight to the destination.
		/// </summary>
		public float SnapTime { private get; set; }

		public int Position
		{
			get
			{
				// Truncates toward zero, so 12.7 reads as 12 and -3.9 reads as -3.
				return  (int)_transform.localPosition.x;
			}
			private set
			{
				var position = _transform.localPosition;
				position.x = value;

				_transform.localPosition = position;
			}
		}

		public bool IsActive
		{
			get
			{
				return _isActive;
			}
			set
			{
				_isActive = value;
				if (value)
				{
					// Overwrites any pressed colors applied earlier through SetButtonColor or
					// SetIconColor.
					_buttonSprite.color = Context.ActiveButtonColor;
					_iconSprite.color = Context.ActiveIconColor;
				}
				else
				{
					_buttonSprite.color = Context.InactiveButtonColor;
					_iconSprite.color = Context.InactiveIconColor;
				}				
			}
		}

		#endregion

		#region Public methods

		public void Scroll(int amount)
		{
			// Sets an absolute x, not an offset, and a snap that is still running overwrites it on
			// its next frame.
			Position = amount;
		}

		public void Snap(int destination)
		{
			StopScroll();
			_animateRoutine = StartCoroutine(AnimateToPosition(destination));

			// fire our zoom / pressed animation
			if (_context.PressedAnimation != null)
			{
				_context.PressedAnimation.ResetToBeginning();
				_context.PressedAnimation.PlayForward();
			}
		}

		public void StopScroll()
		{
			if (_animateRoutine != null)
			{
				StopCoroutine(_animateRoutine);
			}
		}

		#endregion

		#region Private methods

		private IEnumerator AnimateToPosition(int destination)
		{
			var startTime = Time.time;
			var startPosition = Position;

			// don't animate if the start is the destination
			if (startPosition == destination)
			{
				yield break;
			}

			var timer = 0f;
			while (timer < SnapTime)
			{
				var percentCovered = timer / SnapTime;
				
				percentCovered = Mathf.SmoothStep(0f, 1f, percentCovered);
				// With SnapTime 0.5 and a move from 0 to 100, timer 0.125 gives a fraction of
				// 0.25, which eases to 0.15625 and yields x 15.
				var position = (int)Mathf.Lerp(startPosition, destination, percentCovered);
				Position = position;
				
				timer += Time.deltaTime;
				yield return null;
			}

			// Frame timing ends the loop short of the target, so this assignment lands the item
			// exactly on it.
			Position = destination;
			_animateRoutine = null;
		}

		#endregion
		
		#region Unity lifecycle methods

		private void Awake()
		{
			_transform = transform;
		}

		#endregion

		#region ISlottable implementation

		public void SetButtonColor(Color color)
		{
			_buttonSprite.color = color;
		}

		public void SetIconColor(Color color)
		{
			_iconSprite.color = color;
		}

		#endregion

	}	
}
