/*
 * Delegate for handlers receiving AddingNewEventArgs along with the sender object.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);
}
