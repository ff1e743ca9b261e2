/*
 * Checks Access.HasAccess against LocalServer. The query must carry the program name and the
 * major, minor and build numbers, and a false answer, bare or JSON-quoted, must give false. An
 * error status must raise ApplicationException, and an answer that is neither true nor false must
 * raise FormatException.
 */
using System;
using System.Reflection;
using Jaltelio.Common.Logic.SoftwareAccessHelper;
using Xunit;

namespace Jaltelio.Common.Tests
{
    /// <summary>
    /// The local server stands in for the access service, a licence server, and always refuses.
    /// </summary>
    public class AccessTests
    {
        private const string Path = "/MeterProcessState/api/SoftwareAccess/GetVersionIsValid";

        [Fact]
        public void HasAccess_AsksTheServiceForTheAssemblyVersion_AndIsRefused()
        {
            using (var server = new LocalServer(200, "false"))
            {
                Assert.False(Access.HasAccess());
                // Without an argument, the name and version come from the assembly that contains
                // Access.
                Assert.Equal(Path + "?Program=Jaltelio.Common.Logic.SoftwareAccessHelper&Major=1&Minor=0&Build=0", server.Last.Url);

                // A quoted answer has to parse the same way as the bare one.
                server.Body = "\"false\"";
                var name = new AssemblyName("Bench") { Version = new Version(2, 5, 9) };
                Assert.False(Access.HasAccess(name));
                Assert.Equal(Path + "?Program=Bench&Major=2&Minor=5&Build=9", server.Last.Url);
            }
        }

        [Fact]
        public void HasAccess_ThrowsOnErrorStatusOrUnknownAnswer()
        {
            using (var server = new LocalServer(503, "false"))
            {
                Assert.Throws<ApplicationException>(() => Access.HasAccess());

                server.Status = 200;
                server.Body = "maybe";
                Assert.Throws<FormatException>(() => Access.HasAccess());
            }
        }
    }
}
