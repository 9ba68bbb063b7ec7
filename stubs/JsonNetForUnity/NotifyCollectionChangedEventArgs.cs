// Stand-in for JSON .NET for Unity's ObservableSupport NotifyCollectionChangedEventArgs, carried by the delegate of the same name in src/Newtonsoft.
using System;

namespace Newtonsoft.Json.ObservableSupport
{
	public class NotifyCollectionChangedEventArgs : EventArgs
	{
	}
}
