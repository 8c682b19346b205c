/*
 * Tells whether the app is in the foreground or the background; Undefined is zero.
 */
namespace Dormevel.Mobile.Core.AL.Device.Enums
{
    public enum ApplicationState
    {
        Undefined = 0,

        Foreground = 1,

        Background = 2
    }
}
