/*
 * Asks a remote service whether a program may start, sending the assembly name and its major,
 * minor and build numbers as query parameters and parsing the reply as a boolean.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace Jaltelio.Common.Logic.SoftwareAccessHelper
{
    public static class Access
    {
        public static bool HasAccess()
        {
            return HasAccess(Assembly.GetExecutingAssembly().GetName());
        }

        public static bool HasAccess(AssemblyName assemblyName)
        {
            return HasAccess(assemblyName.Name, assemblyName.Version.Major, assemblyName.Version.Minor, assemblyName.Version.Build);
        }

        private static bool HasAccess(string program, int major, int minor, int build)
        {
            // With a debugger attached, no network check is made.
            if (Debugger.IsAttached)
                return true;

            var url = String.Format("{0}?Program={1}&Major={2}&Minor={3}&Build={4}", Common.CommonCore.Configuration.ServiceUrls.GetSoftwareStartUpAccessUrl(), program, major, minor, build);
            var response = LocalWebRequest.GetRequest(url, 8000, null, false);
            // The service may return the boolean as a JSON string, hence the quote trim; anything
            // but true or false makes bool.Parse throw.
            var res = bool.Parse(response.Trim('\"'));
            return res;            
        }
    }
}
