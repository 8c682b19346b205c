/*
 * Holds one static, writable flag that starts false and is shared process-wide.
 */
namespace Dormevel.Mobile.Core.Utils
{
    public class TestingParameters
    {
        public static bool TestingEnvironmentEnabler = false;
    }
}
