/*
 * Delegate that creates an object from any number of arguments.
 */
namespace Newtonsoft.Json.Serialization
{
	public delegate object ObjectConstructor<T>(params object[] args);
}
