using Dormevel.Mobile.Core.AL.Device.Enums;

namespace Dormevel.Mobile.Core.AL.Device.Contracts
{
    /// <summary>
    /// Foreground only when every required element is in the foreground.
    /// </summary>
    public interface IAppState
    {
        /// <summary>
        /// Returns state of application via interface
        /// In consideration of rule: if all elements of hierrarchy that should be in foreground are in foreground => application is in foreground
        /// </summary>
        ApplicationState ApplicationState { get; }
    }
}
