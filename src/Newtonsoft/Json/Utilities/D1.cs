/*
 * Parameterless delegate returning an object.
 */
namespace Newtonsoft.Json.Utilities
{
	public delegate object D1();
}
