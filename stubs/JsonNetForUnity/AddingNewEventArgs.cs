// Stand-in for JSON .NET for Unity's ObservableSupport AddingNewEventArgs, carried by the delegate of the same name in src/Newtonsoft.
using System;

namespace Newtonsoft.Json.ObservableSupport
{
	public class AddingNewEventArgs : EventArgs
	{
	}
}
