/*
 * Delegate signature for PropertyChanging handlers, taking the sender and the change arguments.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
