/*
 * Maps a CLR type to the JsonContract describing how it serializes.
 */
using System;

namespace Newtonsoft.Json.Serialization
{
	public interface IContractResolver
	{
		JsonContract ResolveContract(Type type);
	}
}
