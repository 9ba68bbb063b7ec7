/*
 * Non-generic list view that also exposes the collection it wraps.
 */
using System.Collections;

namespace Newtonsoft.Json.Utilities
{
	internal interface IWrappedCollection : IList, IEnumerable, ICollection
	{
		object UnderlyingCollection { get; }
	}
}
