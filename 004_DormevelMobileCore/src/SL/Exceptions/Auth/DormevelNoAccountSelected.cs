/*
 * A DormevelException subtype with no constructor that takes an inner exception.
 */
namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
    public class DormevelNoAccountSelected : DormevelException
    {
        public DormevelNoAccountSelected()
        {
        }

        public DormevelNoAccountSelected(string message) : base(message)
        {
        }
    }
}
