/*
 * Checks the URLs that ServiceUrls builds. The access-check URL must point at LocalServer, which
 * only a setting can supply, and the other URLs keep their defaults. The pressure-sensor results
 * URL must end with the PCB id it is called on.
 */
using Jaltelio.Common.CommonCore.Configuration;
using Xunit;

namespace Jaltelio.Common.Tests
{
    public class ServiceUrlsTests
    {
        [Fact]
        public void AppSettingWinsOverDefault_AbsentKeyGivesDefault()
        {
            Assert.Equal(LocalServer.Url + "MeterProcessState/api/SoftwareAccess/GetVersionIsValid", ServiceUrls.GetSoftwareStartUpAccessUrl());
            Assert.Equal("http://web01.example/MeterProcessState/api/FileUpToDate/GetLutFiles", ServiceUrls.GetLutUrl());
            Assert.StartsWith("https://", ServiceUrls.GenesisGetPasswordServiceUrl());
            Assert.StartsWith("https://", ServiceUrls.GenesisSetPasswordServiceUrl());
        }

        [Fact]
        public void PressureSensorResultsUrl_PutsThePcbIdIntoItsTemplate()
        {
            // The extension is called on the id itself, and the id becomes the last path segment.
            Assert.Equal("http://web01.example/MeterProcessState/api/CordonelPressureSensorTest/GetTestResults/PCB42", "PCB42".PressureSensorResultsURL());
        }
    }
}
