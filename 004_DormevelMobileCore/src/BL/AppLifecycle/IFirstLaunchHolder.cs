/*
 * Exposes one read-only flag that tells whether the current run is the app's first launch.
 */
namespace Dormevel.Mobile.Core.BL.AppLifecycle
{
    public interface IFirstLaunchHolder
    {
		bool IsFirstAppLaunch { get; }
    }
}
