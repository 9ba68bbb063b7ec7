/*
 * Non-generic dictionary view that also exposes the dictionary it wraps.
 */
using System.Collections;

namespace Newtonsoft.Json.Utilities
{
	internal interface IWrappedDictionary : IDictionary, IEnumerable, ICollection
	{
		object UnderlyingDictionary { get; }
	}
}
