/*
 * A write-only helper given to AsJson's headersHandler: each property setter adds its header to
 * the wrapped request. The constructor is internal, so outside code only receives instances.
 */
using RestSharp;
using System;

namespace Jaltelio.Common.Logic.SoftwareAccessHelper
{
    public class RestRequestHeaders
    {
        internal RestRequestHeaders(RestRequest request)
        {
            this.request = request;
        }

        public string Accept { set { request.AddHeader("Accept", value); } }

        public string Authorization { set { request.AddHeader("Authorization", value); } }

        public string ContentType { set { request.AddHeader("Content-Type", value); } }

        private readonly RestRequest request;
    }
}
