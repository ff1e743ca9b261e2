/*
 * Exercises LocalWebRequest's JSON, multipart, GET, DELETE and typed-JSON helpers against
 * LocalServer, then reads back the method, URL, headers and body the server recorded. Failures are
 * provoked in three ways: error statuses, the server's one-second LateNext delay against short
 * timeouts, and a port with nothing listening. Part parses a recorded multipart body by hand, and
 * AssertJsonModel checks that Item arrived as JSON. The expectations fix how each helper reports
 * failure: false, empty text, status 0, ServiceUnavailable, an Errors map or an
 * ApplicationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Jaltelio.Common.Logic.SoftwareAccessHelper;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Jaltelio.Common.Tests
{
    public class LocalWebRequestTests
    {
        private const string Url = LocalServer.Url + "api/item";
        /// <summary>
        /// Nothing in these tests listens on port 5089, so every connection to it fails.
        /// </summary>
        private const string Closed = "http://127.0.0.1:5089/api/item";

        public class Model
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Every JSON test sends this model, and AssertJsonModel looks for its values 7 and meter.
        /// </summary>
        private static readonly Model Item = new Model { Id = 7, Name = "meter" };

        private static void AssertJsonModel(LocalServer.Received received)
        {
            // StartsWith lets a charset parameter follow the media type.
            Assert.StartsWith("application/json", received.Headers["Content-Type"]);
            var body = JObject.Parse(received.Text);
            Assert.Equal(7, (int)body["Id"]);
            Assert.Equal("meter", (string)body["Name"]);
        }

        /// <summary>
        /// The bytes of the multipart part with the given field name, and its file name.
        /// </summary>
        private static Tuple<string, byte[]> Part(LocalServer.Received received, string field)
        {
            // ISO-8859-1 maps each byte 0 to 255 to one char and back. Binary file bytes therefore
            // survive the string search and the GetBytes round trip unchanged.
            var latin1 = Encoding.GetEncoding("ISO-8859-1");
            var text = latin1.GetString(received.Body);
            // The search starts at the field's name attribute. The file name, the blank line that
            // ends the part headers and the next boundary are all looked for after that point.
            var start = text.IndexOf("name=\"" + field + "\"", StringComparison.Ordinal);
            Assert.True(start >= 0, "no part named " + field);
            // Adding 10 skips the ten characters of filename=" and lands on the first character of
            // the name.
            var fileName = text.Substring(text.IndexOf("filename=\"", start, StringComparison.Ordinal) + 10);
            fileName = fileName.Substring(0, fileName.IndexOf('"'));
            // Adding 4 skips the CR LF CR LF. The data ends at the CR LF that comes before the
            // next boundary's two dashes, so a CR LF inside the content that is not followed by --
            // stays in the data.
            var dataStart = text.IndexOf("\r\n\r\n", start, StringComparison.Ordinal) + 4;
            var dataEnd = text.IndexOf("\r\n--", dataStart, StringComparison.Ordinal);
            return Tuple.Create(fileName, latin1.GetBytes(text.Substring(dataStart, dataEnd - dataStart)));
        }

        [Fact]
        public void JsonPost_OnOk_SendsTheModelAsJsonBody()
        {
            using (var server = new LocalServer(200, "done"))
            {
                int code = 0;
                Exception ex = null;
                // The ref form reports the status and exception through its arguments. The
                // argument before Item is the timeout, as the 200 ms call below shows, and null is
                // passed there.
                Assert.True(LocalWebRequest.PostRequestAsync(Url, ref code, ref ex, null, Item));
                Assert.Equal(200, code);
                Assert.Null(ex);
                Assert.Equal("POST", server.Last.Method);
                AssertJsonModel(server.Last);

                Assert.True(LocalWebRequest.PostRequestAsync(Url, null, Item));
                Assert.Equal("done", LocalWebRequest.PostRequestAsyncAndGetContent(Url, null, Item));
                Assert.Equal("done", LocalWebRequest.PostRequestAndGetResponseAsync(Url, null, Item).Content);

                // The next request is answered a second late, past the 200 ms timeout, so the call
                // must return false.
                server.LateNext = 1;
                Assert.False(LocalWebRequest.PostRequestAsync(Url, 200, Item));
            }
        }

        [Fact]
        public void JsonPost_OnErrorStatus_ReportsFailure()
        {
            using (var server = new LocalServer(500, "boom"))
            {
                int code = 0;
                Exception ex = null;
                Assert.False(LocalWebRequest.PostRequestAsync(Url, ref code, ref ex, null, Item));
                Assert.Equal(500, code);
                // On an error status, the response body becomes the exception's message.
                Assert.Equal("boom", ex.Message);
                Assert.False(LocalWebRequest.PostRequestAsync(Url, null, Item));

                server.Status = 404;
                // On 404 the content helper gives an empty string, not the body.
                Assert.Equal(string.Empty, LocalWebRequest.PostRequestAsyncAndGetContent(Url, null, Item));
            }
        }

        [Fact]
        public void MultipartUpload_SendsTheFileBytesUnderItsFieldName()
        {
            // The content includes 0x00, 0xFF, 0x80 and a CR LF pair, which a UTF-8 round trip or
            // line handling would not keep as they are.
            var content = new byte[] { 0x00, 0xFF, 0x10, 0x80, 0x0D, 0x0A, 0x41 };
            using (var server = new LocalServer(200, "stored"))
            {
                Assert.True(LocalWebRequest.PostBinaryFileRequestAsync(Url, "report.bin", content, out var response));
                Assert.Equal("stored", response);
                var part = Part(server.Last, "file");
                Assert.Equal("report.bin", part.Item1);
                Assert.Equal(content, part.Item2);

                Assert.True(LocalWebRequest.PostBinaryFileRequestAsync(Url, "other.bin", content));
                Assert.Equal(content, Part(server.Last, "file").Item2);

                var path = Path.Combine(Path.GetTempPath(), "upload.bin");
                File.WriteAllBytes(path, content);
                // This dictionary maps a field name to a file path. The part takes the file's name
                // as its filename and the file's bytes as its content, and the last dictionary
                // becomes request headers.
                var restResponse = LocalWebRequest.PostBinaryRequestAndGetResponseAsync(Url, null,
                    new Dictionary<string, string> { { "odd", path } }, new Dictionary<string, string> { { "X-Bench", "7" } });
                Assert.Equal("stored", restResponse.Content);
                Assert.Equal("7", server.Last.Headers["X-Bench"]);
                part = Part(server.Last, "odd");
                Assert.Equal("upload.bin", part.Item1);
                Assert.Equal(content, part.Item2);

                // Three late answers cover the three timed-out calls below, so none of them is
                // answered in time.
                server.LateNext = 3;
                Assert.False(LocalWebRequest.PostBinaryFileRequestAsync(Url, "late.bin", content, out response, 200));
                Assert.False(LocalWebRequest.PostBinaryFileRequestAsync(Url, "late.bin", content, 200));
                // A response that timed out carries status 0.
                Assert.Equal(0, (int)LocalWebRequest.PostBinaryRequestAndGetResponseAsync(Url, 200,
                    new Dictionary<string, string> { { "odd", path } }).StatusCode);
            }
        }

        [Fact]
        public void HttpClientPair_ReturnsStatusAndBody_OrServiceUnavailable()
        {
            using (var server = new LocalServer(201, "created"))
            {
                // These overloads take the timeout as a double, give the status through an out
                // argument and return the body text.
                Assert.Equal("created", LocalWebRequest.PostRequestAsync(Url, 2000.0, out var status, Item));
                Assert.Equal(HttpStatusCode.Created, status);
                AssertJsonModel(server.Last);

                Assert.Equal("created", LocalWebRequest.GetRequest(Url, 2000.0, out status));
                Assert.Equal(HttpStatusCode.Created, status);
                Assert.Equal("GET", server.Last.Method);
            }

            // With no listener, the status comes back as ServiceUnavailable with non-empty text,
            // not as a thrown exception.
            var text = LocalWebRequest.GetRequest(Closed, 2000.0, out var closedStatus);
            Assert.Equal(HttpStatusCode.ServiceUnavailable, closedStatus);
            Assert.False(string.IsNullOrEmpty(text));
            text = LocalWebRequest.PostRequestAsync(Closed, 2000.0, out closedStatus, Item);
            Assert.Equal(HttpStatusCode.ServiceUnavailable, closedStatus);
            Assert.False(string.IsNullOrEmpty(text));
        }

        [Fact]
        public void Get_ReturnsBody_AndReportsErrorStatus()
        {
            using (var server = new LocalServer(200, "value"))
            {
                Assert.Equal("value", LocalWebRequest.GetRequest(Url, 2000, new Dictionary<string, string> { { "X-Bench", "1" } }));
                Assert.Equal("GET", server.Last.Method);
                Assert.Equal("1", server.Last.Headers["X-Bench"]);

                server.Status = 404;
                server.Body = "missing";
                // The WithError form returns the body of an error response and gives its code. The
                // plain form throws an ApplicationException with the code in its message instead.
                Assert.Equal("missing", LocalWebRequest.GetRequestWithError(Url, out var code, 2000));
                Assert.Equal(404, code);
                Assert.Equal("WebRequest Status 404", Assert.Throws<ApplicationException>(() => LocalWebRequest.GetRequest(Url, 2000)).Message);
            }
        }

        [Fact]
        public void Delete_ReturnsBody_AndReportsErrorStatus()
        {
            using (var server = new LocalServer(200, "gone"))
            {
                Assert.Equal("gone", LocalWebRequest.DeleteRequest(Url, 2000));
                Assert.Equal("DELETE", server.Last.Method);

                server.Status = 404;
                server.Body = "missing";
                Assert.Equal("missing", LocalWebRequest.DeleteRequestWithError(Url, out var code, 2000));
                Assert.Equal(404, code);
                Assert.Equal("WebRequest Status 404", Assert.Throws<ApplicationException>(() => LocalWebRequest.DeleteRequest(Url, 2000)).Message);
            }
        }

        [Fact]
        public void GetAndDelete_FirstAttemptUnanswered_RetrySucceeds()
        {
            // LateNext = 1 makes the first attempt outlast the 300 ms timeout. The body comes back
            // only because a second request is made and answered at once.
            using (var server = new LocalServer(200, "value") { LateNext = 1 })
            {
                Assert.Equal("value", LocalWebRequest.GetRequest(Url, 300));
                server.LateNext = 1;
                Assert.Equal("value", LocalWebRequest.DeleteRequest(Url, 300));
            }
        }

        [Fact]
        public void GetAndDelete_WithNothingListening_RetryOnceThenThrowStatusZero()
        {
            // The retry goes through the throwing call, so even the WithError forms throw.
            Assert.Equal("WebRequest Status 0", Assert.Throws<ApplicationException>(() => LocalWebRequest.GetRequestWithError(Closed, out _)).Message);
            Assert.Equal("WebRequest Status 0", Assert.Throws<ApplicationException>(() => LocalWebRequest.DeleteRequestWithError(Closed, out _)).Message);
        }

        [Fact]
        public void TypedJson_GetSendsQuery_OthersSendBody_AndValueIsRead()
        {
            using (var server = new LocalServer(200, "{\"Id\":3,\"Name\":\"reply\"}"))
            {
                // For GET, the model goes into the query string, here Id=7&Name=meter, and the
                // header callback sets Authorization.
                var reply = Url.GetAsJson<Model>(Item, h => h.Authorization = "Bearer token");
                Assert.Equal(HttpStatusCode.OK, reply.HttpStatusCode);
                Assert.Equal("reply", reply.Value.Name);
                Assert.Equal(3, reply.Value.Id);
                Assert.Equal("GET", server.Last.Method);
                Assert.Equal("/api/item?Id=7&Name=meter", server.Last.Url);
                Assert.Equal("Bearer token", server.Last.Headers["Authorization"]);

                // The extension can be called on either value: on the URL with the model, or on
                // the model with the URL.
                Assert.Equal(3, Item.GetAsJson<Model>(Url).Value.Id);
                Assert.Equal("/api/item?Id=7&Name=meter", server.Last.Url);

                // POST, PUT and DELETE send the model as a JSON body rather than as a query.
                var calls = new Dictionary<string, Func<HttpResponse<Model>>>
                {
                    { "POST", () => Url.PostAsJson<Model>(Item) },
                    { "PUT", () => Item.PutAsJson<Model>(Url) },
                    { "DELETE", () => Item.DeleteAsJson<Model>(Url) },
                };
                foreach (var call in calls)
                {
                    Assert.Equal(3, call.Value().Value.Id);
                    Assert.Equal(call.Key, server.Last.Method);
                    AssertJsonModel(server.Last);
                }
                Assert.Equal(3, Item.PostAsJson<Model>(Url).Value.Id);
                Assert.Equal(3, Url.PutAsJson<Model>(Item).Value.Id);
                Assert.Equal(3, Url.DeleteAsJson<Model>().Value.Id);
            }
        }

        [Fact]
        public void TypedJson_ErrorsAndEmptyBodies_FillErrors()
        {
            using (var server = new LocalServer(400, "{\"Name\":\"required\"}"))
            {
                var reply = Url.PostAsJson<Model>(Item);
                Assert.Equal(HttpStatusCode.BadRequest, reply.HttpStatusCode);
                // A 400 whose body is flat name-to-value JSON fills Errors and leaves Value null.
                Assert.Equal("required", reply.Errors["Name"]);
                Assert.Null(reply.Value);

                server.Status = 200;
                server.Body = "";
                reply = Url.GetAsJson<Model>();
                Assert.Null(reply.Value);
                // An empty 200 body gives a null Value and an Errors entry named Content that
                // holds the empty text.
                Assert.Equal("", reply.Errors["Content"]);

                server.Status = 409;
                server.Body = "[\"not\",\"flat\"]";
                reply = Url.GetAsJson<Model>();
                // A JSON array cannot fill the errors map. The failure is reported as 500 with an
                // Exception entry, not as the 409 the server sent.
                Assert.Equal(HttpStatusCode.InternalServerError, reply.HttpStatusCode);
                Assert.Contains("Exception", reply.Errors.Keys);

                server.Status = 200;
                server.LateNext = 1;
                // A request that timed out shows as status 0.
                Assert.Equal(0, (int)Url.GetAsJson<Model>(timeoutMs: 200).HttpStatusCode);
            }
        }
    }
}
