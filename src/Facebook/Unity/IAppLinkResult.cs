using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// App link data passed to the app. Any of these may be empty when the app was opened without a
    /// link.
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        /// <summary>
        /// Gets the applink url.
        /// </summary>
        /// <value>The url.</value>
        string Url { get; }

        /// <summary>
        /// Gets the targeting Url.
        /// </summary>
        /// <value>The target url.</value>
        string TargetUrl { get; }

        /// <summary>
        /// Gets the Ref.
        /// </summary>
        /// <value>The ref.</value>
        string Ref { get; }

        /// <summary>
        /// Gets the extra information.
        /// </summary>
        /// <value>The extras.</value>
        IDictionary<string, object> Extras { get; }
    }
}
