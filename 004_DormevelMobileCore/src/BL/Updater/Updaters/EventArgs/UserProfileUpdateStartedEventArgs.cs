/*
 * Started event for a UserProfile update, carrying only the fixed update type.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class UserProfileUpdateStartedEventArgs : UpdateStartedEventArgs
    {
        public UserProfileUpdateStartedEventArgs() : base(UpdateType.UserProfile)
        {
        }
    }
}
