/*
 * Exposes CheckAndUpdate, whose body performs no work when called.
 */
namespace Jaltelio.Common.Logic.SoftwareAccessHelper
{
    public static class Updater
    {
        public static void CheckAndUpdate()
        {
        }
    }
}
