/*
 * Internal delegate that invokes a call on a target with params arguments and returns a TResult.
 */
namespace Newtonsoft.Json.Utilities
{
    internal delegate TResult MethodCall<T, TResult>(T target, params object[] args);
}
