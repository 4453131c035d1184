/*
 * Extends IResult with a request ID and the recipients as strings.
 */
using System.Collections.Generic;

namespace Facebook.Unity {
    public interface IAppRequestResult : IResult {
        string RequestID { get; }
        IEnumerable<string> To { get; }
    }
}
