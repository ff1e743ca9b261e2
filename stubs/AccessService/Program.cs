// Stand-in for the access service, the licence server behind Access.HasAccess. It answers the
// start-up check with false for every program and version; no switch, setting or argument makes it
// answer true.
using System;
using System.Net;
using System.Text;

namespace Jaltelio.Common.Stubs.AccessService
{
    internal static class Program
    {
        private const string CheckPath = "/MeterProcessState/api/SoftwareAccess/GetVersionIsValid";

        private static void Main()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:5080/");
            listener.Start();
            Console.WriteLine("Access service stand-in listening on http://127.0.0.1:5080/");
            while (true)
            {
                var context = listener.GetContext();
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url);
                var isCheck = context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == CheckPath;
                var body = Encoding.UTF8.GetBytes(isCheck ? "false" : "");
                context.Response.StatusCode = isCheck ? 200 : 404;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
