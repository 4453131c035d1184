/*
 * Declares a generic callback that takes one result implementing IResult.
 */
using Facebook.Unity;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
