/*
 * A DormevelException subtype whose only constructor takes no message.
 */
namespace Dormevel.Mobile.Core.SL.Exceptions.Auth
{
	public class DormevelLoggedOutException : DormevelException
	{
		public DormevelLoggedOutException() { }
	}
}
