// Stand-in for the social login SDK: result types only; no real service is contacted.
using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// Called once the SDK is ready.
    /// </summary>
    public delegate void InitDelegate();

    /// <summary>
    /// Common part of every result: Error is null on success.
    /// </summary>
    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        UnityEngine.Texture2D Texture { get; }
    }

    public interface IShareResult : IResult
    {
    }

    /// <summary>
    /// Token handed out on a successful login.
    /// </summary>
    public class AccessToken
    {
        public AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }
    }
}
