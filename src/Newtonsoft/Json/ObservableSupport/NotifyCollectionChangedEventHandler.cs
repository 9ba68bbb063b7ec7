/*
 * Delegate signature for CollectionChanged handlers, taking the sender and the change arguments.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
}
