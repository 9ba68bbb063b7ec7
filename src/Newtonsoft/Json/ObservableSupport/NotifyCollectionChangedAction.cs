/*
 * Kinds of collection change: add, remove, replace, move or reset, numbered 0 to 4.
 */
namespace Newtonsoft.Json.ObservableSupport
{
	public enum NotifyCollectionChangedAction
	{
		Add = 0,
		Remove = 1,
		Replace = 2,
		Move = 3,
		Reset = 4
	}
}
