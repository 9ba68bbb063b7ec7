/*
 * Whenever it is run, sets OllieHasBeenNamed to true on the shared SettingsController singleton.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class SetOllieHasBeenNamedRunnableBehaviour : AbstractRunnableBehaviour
	{
	    public override void Run ()
	    {
			LazySingletonBehaviour<SettingsController>.Instance.OllieHasBeenNamed = true;
	    }
	}
}
