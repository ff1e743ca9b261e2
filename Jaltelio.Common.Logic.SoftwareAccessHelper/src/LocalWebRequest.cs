/*
 * Wraps outgoing HTTP calls made with RestSharp or HttpClient so callers get a bool, a string, a
 * RestSharp response or an HttpResponse<T> instead of handling transport exceptions. The
 * bool-returning PostRequestAsync overloads and PostRequestAsyncAndGetContent go through
 * PostRequestAndGetResponseAsync, which turns a thrown exception into a 500 response carrying the
 * exception text. The typed GetAsJson, PostAsJson, PutAsJson and DeleteAsJson helpers delegate to
 * the private AsJson, where callers add headers through RestRequestHeaders. GetRequest and
 * DeleteRequest retry once when no HTTP status came back and throw on a final non-200 status.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;
using System.Net;
using System.Net.Http;

namespace Jaltelio.Common.Logic.SoftwareAccessHelper
{  
    public static class LocalWebRequest
    {
        /// <summary>
        /// Returns true only for 200. A local failure inside PostRequestAndGetResponseAsync arrives
        /// here as status 500 with the exception text as content, so ex then wraps that text; other
        /// non-200 codes set responseCode but leave ex unchanged.
        /// </summary>
        public static bool PostRequestAsync(string url, ref int responseCode, ref Exception ex, int? timeoutMs = null, object json = null, Dictionary<string, string> header = null)
        {
            try
            {
                var response = PostRequestAndGetResponseAsync(url, timeoutMs, json, header);
                responseCode = (int)response.StatusCode;
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    ex = new Exception(response.Content);
                }
            }
            catch (Exception e)
            {
                ex = e;
            }
            return false;
        }

        /// <summary>
        /// Same outcome as the overload above without the status or error details; every failure
        /// yields false.
        /// </summary>
        public static bool PostRequestAsync(string url, int? timeoutMs = null, object json = null, Dictionary<string, string> header = null)
        {
            try
            {
                var response = PostRequestAndGetResponseAsync(url, timeoutMs, json, header);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
            }
            catch (Exception)
            {}
            return false;
        }

        /// <summary>
        /// Any non-200 status or failure yields an empty string, which a caller cannot tell apart
        /// from a 200 reply with an empty body.
        /// </summary>
        public static string PostRequestAsyncAndGetContent(string url, int? timeoutMs = null, object json = null, Dictionary<string, string> header = null)
        {
            try
            {
                var response = PostRequestAndGetResponseAsync(url, timeoutMs, json, header);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return response.Content;
                }
            }
            catch (Exception)
            { }
            return string.Empty;
        }

        /// <summary>
        /// Uploads the byte array as one multipart form field named file and returns whether the
        /// server answered 200. response gets the reply body, or an empty string when an exception
        /// occurs, including a null content array, whose Length is read inside the try.
        /// </summary>
        public static bool PostBinaryFileRequestAsync(string url, string fileName, byte[] content, out string response, int? timeoutMs = null)
        {
            try
            {
                var restClient = new RestClient(url);

                var request = new RestRequest(Method.POST);
                if (timeoutMs.HasValue)
                    request.Timeout = timeoutMs.Value;

                // ServicePointManager is process-wide, so the body is sent without waiting for a
                // 100 Continue reply here and in later requests of the process.
                ServicePointManager.Expect100Continue = false;

                request.AddHeader("Content-Type", "multipart/form-data");

                // The writer copies the captured array into the request stream when the body is
                // written; ContentLength is declared from the same array so the two sizes match.
                request.Files.Add(new FileParameter
                {
                    Name = "file",
                    Writer = s =>
                    {
                        var ms = new System.IO.MemoryStream(content);
                        ms.CopyTo(s);
                        ms.Dispose();
                    },
                    FileName = fileName,
                    ContentType = "multipart/form-data",
                    ContentLength = content.Length
                });

                var bodyResponse = restClient.ExecuteAsPost(request, Method.POST.ToString());
                response = bodyResponse.Content;

                return bodyResponse.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception)
            {
                response = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// Same upload as the overload above without returning the reply body.
        /// </summary>
        public static bool PostBinaryFileRequestAsync(string url, string fileName, byte[] content, int? timeoutMs = null)
        {
            try
            {
                var restClient = new RestClient(url);

                var request = new RestRequest(Method.POST);
                if (timeoutMs.HasValue)
                    request.Timeout = timeoutMs.Value;

                ServicePointManager.Expect100Continue = false;

                request.AddHeader("Content-Type", "multipart/form-data");

                request.Files.Add(new FileParameter
                {
                    Name = "file",
                    Writer = s =>
                    {
                        var ms = new System.IO.MemoryStream(content);
                        ms.CopyTo(s);
                        ms.Dispose();
                    },
                    FileName = fileName,
                    ContentType = "multipart/form-data",
                    ContentLength = content.Length
                });

                var response = restClient.ExecuteAsPost(request, Method.POST.ToString());

                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Each files entry is passed to AddFile as a form field name and a file path, so the files
        /// are read from disk. An exception while building or sending becomes a synthetic 500
        /// response whose content is the exception text.
        /// </summary>
        public static IRestResponse PostBinaryRequestAndGetResponseAsync(string url, int? timeoutMs = null, Dictionary<string, string> files = null, Dictionary<string, string> header = null)
        {
            try
            {
                var restClient = new RestClient(url);

                var request = new RestRequest(Method.POST);
                if (timeoutMs.HasValue)
                    request.Timeout = timeoutMs.Value;

                ServicePointManager.Expect100Continue = false;

                if (header != null)
                {
                    foreach (var item in header)
                    {
                        // Caller-supplied Content-Type and Accept are dropped so they cannot
                        // override the multipart Content-Type set next.
                        if (item.Key != "Content-Type" && item.Key != "Accept")
                            request.AddHeader(item.Key, item.Value);
                    }
                }
                request.AddHeader("Content-Type", "multipart/form-data");

                if (files != null)
                {
                    foreach (var item in files)
                    {
                        request.AddFile(item.Key, item.Value);
                    }
                }
                return restClient.ExecuteAsPost(request, Method.POST.ToString());
            }
            catch (Exception ex)
            {
                RestResponse errorResponse = new RestResponse();
                errorResponse.StatusCode = HttpStatusCode.InternalServerError;
                errorResponse.Content = ex.ToString();
                return errorResponse;
            }
        }
        /// <summary>
        /// Posts json serialized with indentation through a fresh HttpClient, blocking on Result,
        /// and returns the body for any status with httpStatus taken from the reply; a null json is
        /// sent as the JSON literal null. Any exception, including a timeout after timeoutMs, sets
        /// ServiceUnavailable and returns the exception message instead of a body, so only the
        /// status tells the two apart; failures surfaced through Result are wrapped in
        /// AggregateException, so the message is that wrapper's.
        /// </summary>
        public static string PostRequestAsync(string url, double timeoutMs, out HttpStatusCode httpStatus, object json = null)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    client.Timeout = TimeSpan.FromMilliseconds(timeoutMs);
                    StringContent content = new StringContent(JsonConvert.SerializeObject(json, Formatting.Indented));
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json");
                    using (var response = client.PostAsync(url, content).Result)
                    {
                        httpStatus = response.StatusCode;
                        return response.Content.ReadAsStringAsync().Result;
                    }
                }
            }
            catch (Exception ex)
            {
                httpStatus = HttpStatusCode.ServiceUnavailable;
                return ex.Message;
            }
        }
        /// <summary>
        /// GET counterpart of the HttpClient POST above, with the same blocking, status and
        /// error-message rules.
        /// </summary>
        public static string GetRequest(string url, double timeoutMs, out HttpStatusCode httpStatus)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    client.Timeout = TimeSpan.FromMilliseconds(timeoutMs);
                    using (var response = client.GetAsync(url).Result)
                    {
                        httpStatus = response.StatusCode;
                        return response.Content.ReadAsStringAsync().Result;
                    }
                }
            }
            catch (Exception ex)
            {
                httpStatus = HttpStatusCode.ServiceUnavailable;
                return ex.Message;
            }
        }
        /// <summary>
        /// Accept goes out both as a client default and on the request; caller headers are copied
        /// except Content-Type and Accept, which are forced to application/json. A null json sends
        /// no body. Exceptions reach the caller as a RestResponse with status 500 and the exception
        /// text as content instead of being thrown.
        /// </summary>
        public static IRestResponse PostRequestAndGetResponseAsync(string url, int? timeoutMs = null, object json = null, Dictionary<string, string> header = null)
        {
            try
            {
                var restClient = new RestClient(url);
                restClient.AddDefaultHeader("Accept", "application/json");
                ServicePointManager.Expect100Continue = false;
                var request = new RestRequest(Method.POST);
                if (timeoutMs.HasValue)
                    request.Timeout = timeoutMs.Value;
                if (header != null)
                {
                    foreach (var item in header)
                    {
                        if (item.Key != "Content-Type" && item.Key != "Accept")
                            request.AddHeader(item.Key, item.Value);
                    }
                }
                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("Accept", "application/json");
                if (json != null)
                    request.AddJsonBody(json);
                return restClient.ExecuteAsPost(request, Method.POST.ToString());


            }
            catch (Exception ex)
            {
                RestResponse errorResponse = new RestResponse();
                errorResponse.StatusCode = HttpStatusCode.InternalServerError;
                errorResponse.Content = ex.ToString();
                return errorResponse;
            }
        }

        /// <summary>
        /// Extensions on the URL string map their verb to AsJson; the overloads further down take
        /// the json object as the receiver instead.
        /// </summary>
        public static HttpResponse<T> DeleteAsJson<T>(this string url, object json = null, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return Method.DELETE.AsJson<T>(url, headersHandler, json, timeoutMs);
        }

        /// <summary>
        /// For GET, AsJson adds json with AddObject, so its properties become request parameters
        /// rather than a body.
        /// </summary>
        public static HttpResponse<T> GetAsJson<T>(this string url, object json = null, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return Method.GET.AsJson<T>(url, headersHandler, json, timeoutMs);
        }

        public static HttpResponse<T> PostAsJson<T>(this string url, object json = null, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return Method.POST.AsJson<T>(url, headersHandler, json, timeoutMs);
        }

        public static HttpResponse<T> PutAsJson<T>(this string url, object json = null, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return Method.PUT.AsJson<T>(url, headersHandler, json, timeoutMs);
        }

        /// <summary>
        /// Json in parameter
        /// </summary>
        public static HttpResponse<T> DeleteAsJson<T>(this object json, string url, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return Method.DELETE.AsJson<T>(url, headersHandler, json, timeoutMs);
        }

        /// <summary>
        /// Json in parameter
        /// </summary>
        public static HttpResponse<T> GetAsJson<T>(this object json, string url, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return Method.GET.AsJson<T>(url, headersHandler, json, timeoutMs);
        }

        /// <summary>
        /// Not an extension, so it is called as LocalWebRequest.GetAsJson&lt;T&gt;(url) and sends
        /// no parameters.
        /// </summary>
        public static HttpResponse<T> GetAsJson<T>(string url, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return Method.GET.AsJson<T>(url, headersHandler, null, timeoutMs);
        }

        /// <summary>
        /// Json in parameter
        /// </summary>
        public static HttpResponse<T> PostAsJson<T>(this object json, string url, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return Method.POST.AsJson<T>(url, headersHandler, json, timeoutMs);
        }

        /// <summary>
        /// Json in parameter
        /// </summary>
        public static HttpResponse<T> PutAsJson<T>(this object json, string url, Action<RestRequestHeaders> headersHandler = null, int? timeoutMs = null)
        {
            return Method.PUT.AsJson<T>(url, headersHandler, json, timeoutMs);
        }
        /// <summary>
        /// Throws ApplicationException with the final status, for example WebRequest Status 404,
        /// unless DeleteRequestWithError reported 200.
        /// </summary>
        public static string DeleteRequest(string url, int? timeoutMs = null, Dictionary<string, string> header = null, bool isRetry = false)
        {
            int errorCode;
            var res = DeleteRequestWithError(url, out errorCode, timeoutMs, header, isRetry);
            if (errorCode != 200)
            {
                throw new ApplicationException(String.Format("WebRequest Status {0}", errorCode));
            }
            return res;
        }

        /// <summary>
        /// Uses an 800 ms timeout when none is given and returns the body for any received status,
        /// reporting it in errorCode; caller headers except Accept are copied, Accept being forced
        /// to application/json.
        /// </summary>
        public static string DeleteRequestWithError(string url, out int errorCode, int? timeoutMs = null, Dictionary<string, string> header = null, bool isRetry = false)
        {
            var restClient = new RestClient(url);
            var request = new RestRequest(Method.DELETE);
            ServicePointManager.Expect100Continue = false;
            if (!timeoutMs.HasValue)
                timeoutMs = 800;
            request.Timeout = timeoutMs.Value;
            if (header != null)
            {
                foreach (var item in header)
                {
                    if (item.Key != "Accept")
                        request.AddHeader(item.Key, item.Value);
                }
            }
            request.AddHeader("Accept", "application/json");

            var response = restClient.Execute(request);
            errorCode = (int)response.StatusCode;
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return response.Content;
            }
            else if (response.StatusCode != 0)
            {
                // A real HTTP status such as 404 or 500 is returned as is, without retry.
                return response.Content;
            }
            else if (isRetry)
                return response.Content;
            // DeleteRequest returns only when the retry got 200.
            var retried = DeleteRequest(url, timeoutMs, header, true);
            // Status 0 means no HTTP status was received. The retry reuses the resolved timeout,
            // so an unset one stays 800 ms; if the retry also gets 0 or another non-200 code,
            // DeleteRequest throws and this method throws with it.
            errorCode = 200;
            return retried;
        }

        /// <summary>
        /// GET counterpart of DeleteRequest; Access.HasAccess calls it with an 8000 ms timeout, so
        /// a failed access check surfaces as an ApplicationException.
        /// </summary>
        public static string GetRequest(string url, int? timeoutMs = null, Dictionary<string, string> header = null, bool isRetry = false)
        {
            int errorCode;
            var res = GetRequestWithError(url, out errorCode, timeoutMs, header, isRetry);
            if (errorCode != 200)
            {
                throw new ApplicationException(String.Format("WebRequest Status {0}", errorCode));
            }
            return res;
        }

        /// <summary>
        /// Same flow as DeleteRequestWithError, issued through RestClient.Get: 800 ms default
        /// timeout, body returned for any received status, one retry on status 0.
        /// </summary>
        public static string GetRequestWithError(string url, out int errorCode, int? timeoutMs = null, Dictionary<string, string> header = null, bool isRetry = false)
        {
            var restClient = new RestClient(url);
            var request = new RestRequest(Method.GET);
            ServicePointManager.Expect100Continue = false;
            if (!timeoutMs.HasValue)
                timeoutMs = 800;
            request.Timeout = timeoutMs.Value;

            if (header != null)
            {
                foreach (var item in header)
                {
                    if (item.Key != "Accept")
                        request.AddHeader(item.Key, item.Value);
                }
            }
            request.AddHeader("Accept", "application/json");

            var response = restClient.Get(request);
            errorCode = (int)response.StatusCode;
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return response.Content;
            }
            else if (response.StatusCode != 0)
            {
                return response.Content;
            }
            else if (isRetry)
                return response.Content;
            // GetRequest returns only when the retry got 200.
            var retried = GetRequest(url, timeoutMs, header, true);
            // A second zero status instead throws ApplicationException with WebRequest Status 0
            // out of this method.
            errorCode = 200;
            return retried;
        }

        /// <summary>
        /// Sets JSON Content-Type and Accept, then lets headersHandler add more, such as
        /// Authorization, before the body is attached. Statuses 200 to 399 with a non-blank body
        /// are deserialized into Value; a blank body leaves Value at default(T) and stores the raw
        /// content under Errors Content.
        /// </summary>
        private static HttpResponse<T> AsJson<T>(this Method method, string url, Action<RestRequestHeaders> headersHandler = null, object model = null, int? timeoutMs = null)
        {
            var result = new HttpResponse<T>();
            try
            {
                var restClient = new RestClient(url);
                var request = new RestRequest(method);
                if (timeoutMs.HasValue)
                    request.Timeout = timeoutMs.Value;
                var headers = new RestRequestHeaders(request)
                {
                    ContentType = "application/json",
                    Accept = "application/json"
                };
                headersHandler?.Invoke(headers);

                if (model != null)
                {
                    if (method == Method.GET)
                        request.AddObject(model);
                    else
                        request.AddJsonBody(model);
                }

                ServicePointManager.Expect100Continue = false;
                var response = restClient.Execute(request);
                result.HttpStatusCode = response.StatusCode;
                if ((int)response.StatusCode >= 200 && (int)response.StatusCode < 400)
                {
                    if (!String.IsNullOrWhiteSpace(response.Content))
                    {
                        result.Value = JsonConvert.DeserializeObject<T>(response.Content);
                    }
                    else
                    {
                        result.Errors = new Dictionary<string, string>() { { "Content", response.Content ?? "" } };
                    }
                }
                else
                {
                    // Error bodies are expected as a flat JSON object of strings. An empty body
                    // yields null and falls through to the entries below; a body of another shape
                    // throws, and the catch then replaces the real status with 500.
                    result.Errors = JsonConvert.DeserializeObject<Dictionary<string, string>>(response.Content);
                    if (result.Errors == null)
                    {
                        // This fallback keeps RestSharp's error details, which describe the
                        // failure when no HTTP status was received and the status is 0.
                        result.Errors = new Dictionary<string, string>()
                    {
                        { "ErrorException", string.Format("{0}", response.ErrorException) },
                        { "ErrorMessage", response.ErrorMessage ?? "" },
                        { "Content", response.Content ?? "" }
                    };
                    }
                }
            }
            catch (Exception ex)
            {
                // Deserialization failures of success or error bodies also end here, so a 500 may
                // be local rather than from the server.
                result.HttpStatusCode = HttpStatusCode.InternalServerError;
                result.Errors = new Dictionary<string, string>() { { "Exception", string.Format("{0}", ex) } };
            }
            return result;
        }
    }

    /// <summary>
    /// Write-only header setters handed to AsJson's headersHandler; each assignment calls AddHeader
    /// on the wrapped request at once. The internal constructor limits creation to this assembly.
    /// </summary>
    public class RestRequestHeaders
    {
        private readonly RestRequest request;

        internal RestRequestHeaders(RestRequest request)
        {
            this.request = request;
        }

        public string Accept { set => request.AddHeader("Accept", value); }

        public string Authorization { set => request.AddHeader("Authorization", value); }

        public string ContentType { set => request.AddHeader("Content-Type", value); }
    }
}
