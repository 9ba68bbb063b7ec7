/*
 * Raises PropertyChanging so listeners learn a property is about to change.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public interface INotifyPropertyChanging
	{
		event PropertyChangingEventHandler PropertyChanging;
	}
}
