// Stand-in for the social login SDK: the one result class behind every callback; no real service
// is contacted.
using System.Collections.Generic;

namespace Facebook.Unity
{
    internal sealed class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult
    {
        public Result(string error)
        {
            Error = error;
            ResultDictionary = new Dictionary<string, object>();
            To = new string[0];
        }

        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public AccessToken AccessToken { get; set; }
        public UnityEngine.Texture2D Texture { get; set; }
        public string RequestID { get; set; }
        public IEnumerable<string> To { get; set; }
    }
}
