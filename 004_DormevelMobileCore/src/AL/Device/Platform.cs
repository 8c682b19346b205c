/*
 * Target mobile platform; Undefined is zero, the default for an unset value.
 */
namespace Dormevel.Mobile.Core.AL.Device
{
    public enum Platform
    {
        Undefined = 0,

        iOS = 1,

        Android = 2
    }
}
