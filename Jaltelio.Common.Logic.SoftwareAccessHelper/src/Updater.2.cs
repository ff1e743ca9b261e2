/*
 * CheckAndUpdate has an empty body, so calling it returns at once with no effect.
 */
using Jaltelio.Common.CommonCore.Configuration;
// ReSharper disable LocalizableElement

namespace Jaltelio.Common.Logic.SoftwareAccessHelper
{
    public static class Updater
    {
        public static void CheckAndUpdate()
        {
        }
    }
}
