/*
 * Base for components that decide whether a toggle starts on or off.
 */
using UnityEngine;

namespace Behaviours
{
	public abstract class AbstractToggleDefaultRunnable : MonoBehaviour
	{
		public abstract bool GetDefaultState(ToggleClickBehaviour toggle);
	}
}
