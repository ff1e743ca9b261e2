/*
 * Result of the AsJson helpers: deserialized value, HTTP status and named error entries, set only
 * inside this assembly.
 */
using System.Net;
using System.Collections.Generic;

namespace Jaltelio.Common.Logic.SoftwareAccessHelper
{
    public class HttpResponse<T>
    {
        public T Value { get; internal set; }

        public HttpStatusCode HttpStatusCode { get; internal set; }

        public Dictionary<string, string> Errors { get; internal set; }

    }
}
