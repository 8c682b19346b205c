/*
 * Reports device and app identity as strings: a unique device id, the device type and name, and
 * full and short app and OS versions.
 */
namespace Dormevel.Mobile.Core.AL.Device.Contracts
{
    public interface IDeviceInfoService
    {
        string GetUniqueDeviceId();

        string GetDeviceType();

        string GetDeviceName();

        string GetAppVersion();

        string GetAppVersionShort();

        string GetOSVersion();

        string GetOSVersionShort();
    }
}
