/*
 * Distance unit setting; kilometres is zero, the default.
 */
namespace Dormevel.Mobile.Core.AL.Settings.Enums
{
	public enum Distance
	{
		km = 0,
		mile = 1
	}
}
