/*
 * Reports ApplicationState.Foreground or Background, read afresh on every access from the static
 * App.IsApplicationInForeground flag.
 */
using Android.App;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.Device.Enums;

namespace Dormevel.Mobile.Droid.AL.Device
{
    public class AppState : IAppState
    {
        public ApplicationState ApplicationState
        {
            get => App.IsApplicationInForeground ? ApplicationState.Foreground : ApplicationState.Background;
        }
    }
}
