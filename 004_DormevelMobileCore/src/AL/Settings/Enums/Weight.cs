/*
 * Weight unit setting; kilograms is zero, the default.
 */
namespace Dormevel.Mobile.Core.AL.Settings.Enums
{
	public enum Weight
	{
		kg = 0,
		lb = 1
	}
}
