/*
 * Declares publishing one named analytics user property with a string value.
 */
namespace Dormevel.Mobile.Core.Utils.Analytics
{
	public interface IUserPropertiesPublisher
	{
		void PublishUserProperty(string name, string value);
	}
}
