/*
 * Asks the start-up access service whether a program name and version may run, and parses its
 * quoted true/false reply; an attached debugger grants access without sending any request.
 */
using System;
using System.Reflection;
using Jaltelio.Common.CommonCore.Configuration;

namespace Jaltelio.Common.Logic.SoftwareAccessHelper
{
    public static class Access
    {
        /// <summary>
        /// GetExecutingAssembly returns the assembly that contains this class, so this overload
        /// sends this library's own name and version.
        /// </summary>
        public static bool HasAccess() => HasAccess(Assembly.GetExecutingAssembly().GetName());

        public static bool HasAccess(AssemblyName assemblyName) =>
            HasAccess(assemblyName.Name, assemblyName.Version.Major, assemblyName.Version.Minor,
                assemblyName.Version.Build);

        private static bool HasAccess(string program, int major, int minor, int build)
        {
            if (System.Diagnostics.Debugger.IsAttached) return true;

            // GetRequest throws on any status but 200, and bool.Parse throws unless the body, once
            // its quotes are trimmed, reads true or false, so failures surface as exceptions and
            // not as false.
            var response = LocalWebRequest.GetRequest(
                $"{ServiceUrls.GetSoftwareStartUpAccessUrl()}?Program={program}&Major={major}&Minor={minor}&Build={build}", 8000).Trim('"');
            return bool.Parse(response);
        }
    }
}
