/*
 * Chooses what id a schema without one receives: none, its type name, or its assembly-qualified
 * name.
 */
namespace Newtonsoft.Json.Schema
{
	public enum UndefinedSchemaIdHandling
	{
		None = 0,
		UseTypeName = 1,
		UseAssemblyQualifiedName = 2
	}
}
