/*
 * Result of an AsJson call: the deserialized Value, the status code, and Errors entries; only this
 * assembly can set them.
 */
using System.Collections.Generic;
using System.Net;

namespace Jaltelio.Common.Logic.SoftwareAccessHelper
{
    public class HttpResponse<T>
    {
        public T Value { get; internal set; }

        public HttpStatusCode HttpStatusCode { get; internal set; }

        public Dictionary<string, string> Errors { get; internal set; }
    }
}
