/*
 * Five permission kinds a request can be tagged with.
 */
namespace Dormevel.Mobile.Droid.AL.Utils.Enums
{
	public enum PermissionRequestType
	{
		Camera,

		Location,

		Accounts,

		ReadCalendar,

		WriteCalendar
	}
}
