/*
 * Started event for a Content update, carrying only the fixed update type.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class ContentUpdateStartedEventArgs : UpdateStartedEventArgs
    {
        public ContentUpdateStartedEventArgs() : base(UpdateType.Content)
        {
        }
    }
}
