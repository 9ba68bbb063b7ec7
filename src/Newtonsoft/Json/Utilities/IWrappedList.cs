/*
 * Non-generic list view that also exposes the underlying list it wraps.
 */
using System.Collections;

namespace Newtonsoft.Json.Utilities
{
	internal interface IWrappedList : IList, IEnumerable, ICollection
	{
		object UnderlyingList { get; }
	}
}
