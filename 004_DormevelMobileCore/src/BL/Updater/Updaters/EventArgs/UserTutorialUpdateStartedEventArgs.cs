/*
 * Started event for a UserTutorial update, carrying only the fixed update type.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class UserTutorialUpdateStartedEventArgs : UpdateStartedEventArgs
    {
        public UserTutorialUpdateStartedEventArgs() : base(UpdateType.UserTutorial)
        {
        }
    }
}
