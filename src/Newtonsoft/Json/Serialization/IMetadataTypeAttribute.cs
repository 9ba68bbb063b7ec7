/*
 * Internal view of an attribute that names a separate metadata class type.
 */
using System;

namespace Newtonsoft.Json.Serialization
{
	internal interface IMetadataTypeAttribute
	{
		Type MetadataClassType { get; }
	}
}
