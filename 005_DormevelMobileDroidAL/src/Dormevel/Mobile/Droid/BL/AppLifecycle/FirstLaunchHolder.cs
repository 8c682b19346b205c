/*
 * Exposes the application's first-run flag through the core IFirstLaunchHolder contract.
 */
using Dormevel.Mobile.Core.BL.AppLifecycle;

namespace Dormevel.Mobile.Droid.BL.AppLifecycle
{
    public class FirstLaunchHolder : IFirstLaunchHolder
    {
        public bool IsFirstAppLaunch => App.IsFirstRun;
    }
}
