/*
 * Clock format setting; 12-hour is zero, the default.
 */
namespace Dormevel.Mobile.Core.AL.Settings.Enums
{
    public enum TimeFormat
    {
        H12 = 0,
        H24 = 1
    }
}
