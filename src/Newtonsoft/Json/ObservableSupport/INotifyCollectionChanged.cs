/*
 * Raises CollectionChanged so listeners learn when a collection's contents change.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public interface INotifyCollectionChanged
	{
		event NotifyCollectionChangedEventHandler CollectionChanged;
	}
}
