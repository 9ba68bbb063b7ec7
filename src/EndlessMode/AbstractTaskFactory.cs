/*
 * Abstract base class with no members besides an empty public constructor.
 */
using UnityEngine;

namespace EndlessMode
{
	public abstract class AbstractTaskFactory
	{
		public AbstractTaskFactory()
		{
		}
	}
}
