/*
 * Base started event, an EventMessage carrying the type of the update that is beginning; each
 * subclass fixes that type.
 */
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public class UpdateStartedEventArgs : EventMessage
    {
        public UpdateType Type { get; set; }

        public UpdateStartedEventArgs(UpdateType type) 
        {
            this.Type = type;
        }
    }
}
