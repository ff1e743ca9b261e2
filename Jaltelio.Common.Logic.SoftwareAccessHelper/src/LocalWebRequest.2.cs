/*
 * Blocking HTTP helpers built on RestSharp, plus two HttpClient variants, covering POST, multipart
 * upload, GET, DELETE and generic JSON calls that all funnel into the private AsJson. Most methods
 * catch exceptions and report failure through a bool, an empty string, a status code or an error
 * dictionary. GetRequest and DeleteRequest are the throwing exceptions: they raise
 * ApplicationException on any final status other than 200. The WithError methods retry once,
 * through those throwing wrappers, when no HTTP status came back. Every RestSharp path sets the
 * process-wide ServicePointManager.Expect100Continue to false before sending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Extensions;

namespace Jaltelio.Common.Logic.SoftwareAccessHelper
{
    // ReSharper disable once InconsistentNaming

    public static class LocalWebRequest
    {

        /// <summary>
        /// Returns true only on 200. responseCode receives the numeric status, because GetHashCode
        /// of an HttpStatusCode is its int value (404 for NotFound, 0 when no response arrived). On
        /// a 500, ex becomes a new Exception carrying the body; on other failing statuses, ex keeps
        /// what the caller passed in.
        /// </summary>
        public static bool PostRequestAsync(string url, ref int responseCode, ref Exception ex, int? timeoutMs = null, object json = null, Dictionary<string, string> header = null)
        {
            try
            {
                var responseMessage = PostRequestAndGetResponseAsync(url, timeoutMs, json, header);
                responseCode = responseMessage.StatusCode.GetHashCode();
                if (responseMessage.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return true;
                }
                // PostRequestAndGetResponseAsync turns its own exceptions into a 500 whose content
                // is the exception text, so local failures such as a bad URL also reach ex through
                // this branch.
                if (responseMessage.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    ex = new Exception(responseMessage.Content);
                }
            }

            catch (Exception exception) 
            {
                ex = exception;
            }

            return false;
        }

        /// <summary>
        /// The same request with no detail: true only on 200, and false for every other status and
        /// for any exception.
        /// </summary>
        public static bool PostRequestAsync(string url, int? timeoutMs = null, object json = null, Dictionary<string, string> header = null)
        {
            try
            {
                var responseMessage = PostRequestAndGetResponseAsync(url, timeoutMs, json, header);
                if (responseMessage.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return true;
                }
            }

            catch (Exception)
            {
            }
      
            return false;
        }
        /// <summary>
        /// Returns the body only on 200 and an empty string otherwise, so a 200 with an empty body
        /// looks the same as a failure.
        /// </summary>
        public static string PostRequestAsyncAndGetContent(string url, int? timeoutMs = null, object json = null, Dictionary<string, string> header = null)
        {
            try
            {
                var response = PostRequestAndGetResponseAsync(url, timeoutMs, json, header);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return response.Content;
                }
            }

            catch (Exception)
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Sends content as one multipart part named "file", with timeoutMs as the request timeout.
        /// </summary>
        public static bool PostBinaryFileRequestAsync(string url, string fileName, byte[] content, out string response, int? timeoutMs = null)
        {
            try
            {
                var client = new RestClient(url);
                var requestBinary = new RestRequest(Method.POST);
                if (timeoutMs.HasValue)
                {
                    requestBinary.Timeout = timeoutMs.Value;
                }
                // Expect100Continue is static on ServicePointManager, so this setting also affects
                // other requests in the process, not only this one.
                ServicePointManager.Expect100Continue = false;
                requestBinary.AddHeader("Content-Type", "multipart/form-data");
                // content.Length is read while the parameter is built, so null content throws here
                // and the method returns false with an empty response.
                requestBinary.Files.Add(new FileParameter
                {
                    Name = "file",
                    Writer = s =>
                    {
                        var ms = new MemoryStream(content);
                        ms.CopyTo(s);
                        ms.Dispose();
                    },
                    FileName = fileName,
                    ContentType = "multipart/form-data",
                    ContentLength = content.Length
                });
                var responseBinary = client.ExecuteAsPost(requestBinary, Method.POST.ToString());
                // The body is handed back for any status, error text included; only an exception
                // leaves response empty.
                response = responseBinary.Content;
                return responseBinary.StatusCode == System.Net.HttpStatusCode.OK;
            }

            catch (Exception)
            {
                response = string.Empty;
            }
            return false;
        }

        /// <summary>
        /// Same upload without returning the body.
        /// </summary>
        public static bool PostBinaryFileRequestAsync(string url, string fileName, byte[] content, int? timeoutMs = null)
        {
            try
            {
                var client = new RestClient(url);
                var requestBinary = new RestRequest(Method.POST);
                if (timeoutMs.HasValue)
                {
                    requestBinary.Timeout = timeoutMs.Value;
                }
                ServicePointManager.Expect100Continue = false;
                requestBinary.AddHeader("Content-Type", "multipart/form-data");
                // Null content fails on content.Length in the same way and yields false.
                requestBinary.Files.Add(new FileParameter
                {
                    Name = "file",
                    Writer = s =>
                    {
                        var ms = new MemoryStream(content);
                        ms.CopyTo(s);
                        ms.Dispose();
                    },
                    FileName = fileName,
                    ContentType = "multipart/form-data",
                    ContentLength = content.Length
                });
                var responseBinary = client.ExecuteAsPost(requestBinary, Method.POST.ToString());
                return responseBinary.StatusCode == System.Net.HttpStatusCode.OK;
            }

            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// Each files entry becomes one multipart part: the key is the part name and the value is a
        /// file path given to AddFile. Caller headers named exactly Content-Type or Accept are
        /// skipped, so the multipart Content-Type below is the only one, and no Accept header is
        /// sent.
        /// </summary>
        public static IRestResponse PostBinaryRequestAndGetResponseAsync(string url, int? timeoutMs = null, Dictionary<string, string> files = null, Dictionary<string, string> header = null)
        {
            try
            {
                var client = new RestClient(url);
                var requestBinary = new RestRequest(Method.POST);
                if (timeoutMs.HasValue)
                {
                    requestBinary.Timeout = timeoutMs.Value;
                }
                ServicePointManager.Expect100Continue = false;
                if (header != null)
                {
                    foreach (var varHeader in header)
                    {
                        if (varHeader.Key != "Content-Type" && varHeader.Key != "Accept")
                        {
                            requestBinary.AddHeader(varHeader.Key, varHeader.Value);
                        }
                    }
                }

                requestBinary.AddHeader("Content-Type", "multipart/form-data");
                if (files != null)
                {
                    foreach (var keyValue in files)
                    {

                        requestBinary.AddFile(keyValue.Key, keyValue.Value);
                    }
                }

                return client.ExecuteAsPost(requestBinary, Method.POST.ToString());
            }
            catch (Exception ex)
            {
                // Local failures come back as a synthetic 500 carrying ex.ToString(), so only
                // Content tells a server error apart from a client-side exception.
                var result = new RestResponse();
                result.StatusCode = System.Net.HttpStatusCode.InternalServerError;
                result.Content = ex.ToString();
                return result;
            }
        }

        /// <summary>
        /// Chosen when a double timeout and an out status are passed. The object is serialized as
        /// indented JSON (a null object is sent as the text null), and the body is returned for
        /// every status, with httpStatus holding the real code.
        /// </summary>
        public static string PostRequestAsync(string url, double timeoutMs, out HttpStatusCode httpStatus, object json = null)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // HttpClient rejects a timeout of zero or below, except the infinite -1 ms, so
                    // such a value ends in the catch as 503.
                    client.Timeout = TimeSpan.FromMilliseconds(timeoutMs);

                    var content = new StringContent(JsonConvert.SerializeObject(json, Formatting.Indented));
                    content.Headers.ContentType = new MediaTypeWithQualityHeaderValue("application/json");
                    // .Result blocks the calling thread, and a failed task is thrown wrapped in
                    // AggregateException, whose own Message is what the catch returns.
                    using (var response = client.PostAsync($"{url}", content).Result)
                    {
                        httpStatus = response.StatusCode;
                        return response.Content.ReadAsStringAsync().Result;
                    }
                }
            }

            catch (Exception exception)
            {
                // Here 503 means no HTTP exchange completed, and the returned string is an
                // exception message, not a response body.
                httpStatus = HttpStatusCode.ServiceUnavailable;
                return exception.Message;
            }
        }

        /// <summary>
        /// HttpClient-based GET, picked by a double timeout and an out status; like the POST above,
        /// it returns the body for every status and reports failures as 503 instead of throwing.
        /// </summary>
        public static string GetRequest(string url, double timeoutMs, out HttpStatusCode httpStatus)
        {
            try
            {
                // A new HttpClient is created for every call, and disposed with its response.
                using (var client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.Timeout = TimeSpan.FromMilliseconds(timeoutMs);

                    using (var response = client.GetAsync($"{url}").Result)
                    {
                        httpStatus = response.StatusCode;
                        return response.Content.ReadAsStringAsync().Result;
                    }
                }
            }

            catch (Exception exception)
            {
                httpStatus = HttpStatusCode.ServiceUnavailable;
                return exception.Message;
            }
        }
        /// <summary>
        /// Used by both bool PostRequestAsync overloads and by PostRequestAsyncAndGetContent.
        /// Caller headers named exactly Content-Type or Accept are skipped, so the JSON values set
        /// afterwards are the only ones, and a null json sends no body. Exceptions become a
        /// synthetic 500 with ex.ToString() as Content.
        /// </summary>
        public static IRestResponse PostRequestAndGetResponseAsync(string url, int? timeoutMs = null, object json = null, Dictionary<string, string> header = null)
        {
            try
            {
                var client = new RestClient(url);
                client.AddDefaultHeader("Accept", "application/json");

                ServicePointManager.Expect100Continue = false;
                var requestModel = new RestRequest(Method.POST);
                if (timeoutMs.HasValue)
                {
                    requestModel.Timeout = timeoutMs.Value;
                }
                if (header != null)
                {
                    foreach (var varHeader in header)
                    {
                        if (varHeader.Key != "Content-Type" && varHeader.Key != "Accept")
                        {
                            requestModel.AddHeader(varHeader.Key, varHeader.Value);
                        }
                    }
                }

                requestModel.AddHeader("Content-Type", "application/json");
                requestModel.AddHeader("Accept", "application/json");

                if (json != null)
                {
                    requestModel.AddJsonBody(json);
                }

                return client.ExecuteAsPost(requestModel, Method.POST.ToString());
            }
            catch (Exception ex)
            {
                var result = new RestResponse();
                result.StatusCode = System.Net.HttpStatusCode.InternalServerError;
                result.Content = ex.ToString();
                return result;
            }
        }

        /// <summary>
        /// Extension forms on the URL string, e.g. url.PostAsJson&lt;T&gt;(model); each forwards to
        /// AsJson with its own HTTP method, so all status and error handling lives there.
        /// </summary>
        public static HttpResponse<T> DeleteAsJson<T>(this string url, object json = null, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return AsJson<T>(Method.DELETE, url, headersHandler, json, timeoutMs);
        }

        /// <summary>
        /// For GET, a non-null json is not sent as a body; AsJson adds its properties as request
        /// parameters instead.
        /// </summary>
        public static HttpResponse<T> GetAsJson<T>(this string url, object json = null, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return AsJson<T>(Method.GET, url, headersHandler, json, timeoutMs);
        }

        public static HttpResponse<T> PostAsJson<T>(this string url, object json = null, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return AsJson<T>(Method.POST, url, headersHandler, json, timeoutMs);
        }

        public static HttpResponse<T> PutAsJson<T>(this string url, object json = null, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return AsJson<T>(Method.PUT, url, headersHandler, json, timeoutMs);
        }

        
        /// <summary>
        /// Extension forms on the body object, e.g. model.PutAsJson&lt;T&gt;(url); the argument
        /// order differs, but the call that reaches AsJson is the same.
        /// </summary>
        public static HttpResponse<T> DeleteAsJson<T>(this object json, string url, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return AsJson<T>(Method.DELETE, url, headersHandler, json, timeoutMs);
        }

        public static HttpResponse<T> GetAsJson<T>(this object json, string url, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return AsJson<T>(Method.GET, url, headersHandler, json, timeoutMs);
        }

        /// <summary>
        /// Not an extension method: a GET with no body.
        /// </summary>
        public static HttpResponse<T> GetAsJson<T>(string url, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return AsJson<T>(Method.GET, url, headersHandler, null, timeoutMs);
        }

        public static HttpResponse<T> PostAsJson<T>(this object json, string url, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return AsJson<T>(Method.POST, url, headersHandler, json, timeoutMs);
        }

        public static HttpResponse<T> PutAsJson<T>(this object json, string url, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return AsJson<T>(Method.PUT, url, headersHandler, json, timeoutMs);
        }

        /// <summary>
        /// Any final status other than 200 raises ApplicationException; for example, a 404 gives
        /// WebRequest Status 404, and a request that never got a response gives WebRequest Status
        /// 0.
        /// </summary>
        public static string DeleteRequest(string url, int? timeoutMs = null, Dictionary<string, string> header = null, bool isRetry = false)
        {
            var buffer = DeleteRequestWithError(url, out var errorCode, timeoutMs, header, isRetry);
            if (errorCode != 200)
            {
                throw new ApplicationException($"WebRequest Status {errorCode}");
            }
            return buffer;
        }

        /// <summary>
        /// Returns the body without throwing for every real HTTP status, with errorCode set to its
        /// number; only status 0, which RestSharp reports when no response arrived, leads to the
        /// single retry below.
        /// </summary>
        public static string DeleteRequestWithError(string url, out int errorCode, int? timeoutMs = null, Dictionary<string, string> header = null, bool isRetry = false)
        {
            var client = new RestClient(url);
            var request = new RestRequest(Method.DELETE);

            ServicePointManager.Expect100Continue = false;

            if (!timeoutMs.HasValue)
            {
                // With no timeout given, 800 ms is used, and the retry receives the same value.
                timeoutMs = 800;
            }

            request.Timeout = timeoutMs.Value;
            if (header != null)
            {
                foreach (var varHeader in header)
                {
                    // A caller's Accept header is dropped so that only the JSON Accept below is
                    // sent; other headers, Content-Type included, pass through.
                    if (varHeader.Key != "Accept")
                    {
                        request.AddHeader(varHeader.Key, varHeader.Value);
                    }
                }
            }

            request.AddHeader("Accept", "application/json");
            var response = client.Execute(request);
            errorCode = response.StatusCode.GetHashCode();

            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return response.Content;
            }

            // Any real status, 4xx and 5xx included, returns its body at once without a retry.
            if (response.StatusCode != 0)
                return response.Content;
            
            // isRetry caps the retries at one: the nested attempt returns here with errorCode 0,
            // and its DeleteRequest wrapper then throws WebRequest Status 0.
            if (isRetry)
            {
                return response.Content;
            }
            // The retry goes through DeleteRequest, which throws unless it gets 200, so a second
            // failure raises instead of returning, and a return means the retry got 200.
            var retried = DeleteRequest(url, timeoutMs, header, true);
            // Needed because errorCode still holds the 0 from the first attempt.
            errorCode = 200;
            return retried;
        }

        /// <summary>
        /// An int timeout, or none, selects this overload instead of the HttpClient one;
        /// Access.HasAccess calls it with 8000 ms, so any final status other than 200 makes that
        /// check throw.
        /// </summary>
        public static string GetRequest(string url, int? timeoutMs = null, Dictionary<string, string> header = null, bool isRetry = false)
        {
            var buffer = GetRequestWithError(url, out var errorCode, timeoutMs, header, isRetry);
            if (errorCode != 200)
            {
                throw new ApplicationException($"WebRequest Status {errorCode}");
            }
            return buffer;
        }

        /// <summary>
        /// Mirrors DeleteRequestWithError with a GET: an 800 ms default timeout, the caller's
        /// Accept replaced by JSON, the body returned for any real status, and one retry only on
        /// status 0.
        /// </summary>
        public static string GetRequestWithError(string url, out int errorCode, int? timeoutMs = null, Dictionary<string, string> header = null, bool isRetry = false)
        {
            var client = new RestClient(url);
            var request = new RestRequest(Method.GET);

            ServicePointManager.Expect100Continue = false;

            if (!timeoutMs.HasValue)
            {
                timeoutMs = 800;
            }

            request.Timeout = timeoutMs.Value;
            if (header != null)
            {
                foreach (var varHeader in header)
                {
                    if (varHeader.Key != "Accept")
                    {
                        request.AddHeader(varHeader.Key, varHeader.Value);
                    }
                }
            }

            request.AddHeader("Accept", "application/json");
            var response = client.Get(request);
            errorCode = response.StatusCode.GetHashCode();

            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return response.Content;
            }

            if (response.StatusCode != 0)
                return response.Content;
            
            if (isRetry)
            {
                return response.Content;
            }

            // The retry goes through GetRequest, so if it also fails it throws rather than setting
            // errorCode; if it returns, it got 200.
            var retried = GetRequest(url, timeoutMs, header, true);
            errorCode = 200;
            return retried;
        }

        
        /// <summary>
        /// The JSON Content-Type and Accept are added before headersHandler runs, so the handler
        /// adds to them, for example an Authorization value. A non-null model goes in as request
        /// parameters via AddObject for GET, and as a JSON body for every other method.
        /// </summary>
        private static HttpResponse<T> AsJson<T>(this Method method, string url, Action<RestRequestHeaders> headersHandler = null, object model = null, int? timeoutMs = null)
        {
            var result = new HttpResponse<T>();
            try
            {
                var client = new RestClient(url);
                var request = new RestRequest(method);
                if (timeoutMs.HasValue)
                {
                    request.Timeout = timeoutMs.Value;
                }
                var headers = new RestRequestHeaders(request)
                {
                    ContentType = "application/json",
                    Accept = "application/json"
                };

                if (headersHandler != null)
                {
                    headersHandler(headers);
                }

                if (model != null)
                {
                    if (method == Method.GET)
                    {
                        request.AddObject(model);
                    }
                    else
                    {
                        request.AddJsonBody(model);
                    }
                }

                ServicePointManager.Expect100Continue = false;

                var response = client.Execute(request);
                result.HttpStatusCode = response.StatusCode;

                // Any status from 200 to 399 counts as success. A blank body, such as a 204,
                // leaves Value as default(T) and puts a Content entry holding an empty string into
                // Errors, so a non-null Errors does not by itself mean failure.
                if (200 <= (int)response.StatusCode && (int)response.StatusCode < 400)
                {
                    if (!String.IsNullOrWhiteSpace(response.Content))
                    {
                        // If the body does not fit T, Newtonsoft throws, and the catch reports 500
                        // with an Exception entry even though the server answered with success.
                        result.Value = JsonConvert.DeserializeObject<T>(response.Content);
                    }
                    else
                    {
                        result.Errors = new Dictionary<string, string>
                        {
                            { "Content", response.Content ?? "" }
                        };
                    }
                }
                else
                {
                    // Failure bodies are read as a flat JSON object of string values, and status 0
                    // also comes this way. A body that parses to null, such as the literal null,
                    // gets the fallback below; a body of another shape, like an HTML error page,
                    // throws and ends in the catch.
                    result.Errors = JsonConvert.DeserializeObject<Dictionary<string, string>>(response.Content);
                    if (result.Errors == null)
                    {
                        result.Errors = new Dictionary<string, string>
                        {
                            { "ErrorException", $"{response.ErrorException}" },
                            { "ErrorMessage", response.ErrorMessage ?? "" },
                            { "Content", response.Content ?? "" }
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                // This overwrites any status already stored, so the single Exception key is the
                // only sign that the failure was local.
                result.HttpStatusCode = HttpStatusCode.InternalServerError;
                result.Errors = new Dictionary<string, string>
                {
                    { "Exception", $"{ex}" }
                };
            }
            return result;
        }
    }
}
