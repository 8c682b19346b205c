/*
 * An internal class with no base type and only an empty constructor.
 */
namespace Dormevel.Mobile.Core.SL.Exceptions
{
    class GenerateLandingUrlFailedException
    {
        public GenerateLandingUrlFailedException()
        {
        }
    }
}
