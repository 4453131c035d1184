// Stand-in for the social login SDK: a host-settable account replaces the service; no real
// service is contacted.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        /// <summary>
        /// First name of the account that can log in; null means there is no account.
        /// </summary>
        public static string AccountFirstName { get; set; }

        public static bool IsLoggedIn { get; private set; }

        public static string LastShareTitle { get; private set; }
        public static string LastShareDescription { get; private set; }
        public static Uri LastShareUrl { get; private set; }
        public static string LastAppRequestMessage { get; private set; }
        public static string LastAppRequestTitle { get; private set; }

        /// <summary>
        /// Clears the account, the login and everything kept from shares and requests.
        /// </summary>
        public static void Reset()
        {
            AccountFirstName = null;
            IsLoggedIn = false;
            LastShareTitle = null;
            LastShareDescription = null;
            LastShareUrl = null;
            LastAppRequestMessage = null;
            LastAppRequestTitle = null;
        }

        /// <summary>
        /// Calls onInit at once and ignores onHide; the real SDK initialises asynchronously and
        /// calls back later.
        /// </summary>
        public static void Init(InitDelegate onInit, HideUnityDelegate onHide)
        {
            if (onInit != null)
            {
                onInit();
            }
        }

        /// <summary>
        /// Ignores the permissions and answers at once with no login dialog, succeeding only when
        /// AccountFirstName is set.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Result result;
            if (AccountFirstName == null)
            {
                result = new Result("No account to log in with");
            }
            else
            {
                IsLoggedIn = true;
                result = new Result(null);
                result.AccessToken = new AccessToken("stub-token", "stub-user");
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
        }

        /// <summary>
        /// Answers "/me?fields=first_name" and "/me/picture..." while logged in.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            // Ignores the HTTP method and sends no Graph API request; it answers only the two
            // prefixes, from fixed data.
            Result result;
            if (!IsLoggedIn)
            {
                result = new Result("Not logged in");
            }
            else if (query.StartsWith("/me?fields=first_name", StringComparison.Ordinal))
            {
                result = new Result(null);
                result.ResultDictionary["first_name"] = AccountFirstName;
            }
            else if (query.StartsWith("/me/picture", StringComparison.Ordinal))
            {
                result = new Result(null);
                result.Texture = new UnityEngine.Texture2D(128, 128);
            }
            else
            {
                result = new Result("Unsupported query: " + query);
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        /// <summary>
        /// Records the arguments and reports success at once, without a share dialog; photoURL is
        /// ignored.
        /// </summary>
        public static void ShareLink(
            Uri contentURL = null,
            string contentTitle = "",
            string contentDescription = "",
            Uri photoURL = null,
            FacebookDelegate<IShareResult> callback = null)
        {
            LastShareUrl = contentURL;
            LastShareTitle = contentTitle;
            LastShareDescription = contentDescription;
            if (callback != null)
            {
                callback(new Result(null));
            }
        }

        public static void AppRequest(
            string message,
            IEnumerable<string> to,
            IEnumerable<object> filters,
            IEnumerable<string> excludeIds,
            int? maxRecipients,
            string data,
            string title,
            FacebookDelegate<IAppRequestResult> callback)
        {
            LastAppRequestMessage = message;
            LastAppRequestTitle = title;
            if (callback != null)
            {
                Result result = new Result(null);
                result.RequestID = "stub-request";
                result.To = to ?? new string[0];
                callback(result);
            }
        }
    }
}
