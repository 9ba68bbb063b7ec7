/*
 * Delegate invoking a method on a target with any number of arguments, returning TResult.
 */
namespace Newtonsoft.Json.Utilities
{
	internal delegate TResult MethodCall<T, TResult>(T target, params object[] args);
}
