/*
 * Base of every update request: each subclass constructor fixes UpdateType, and updaters pass
 * RaiseEvents on when they publish started and finished events.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Model
{
    public abstract class BaseUpdateItem
    {
        public UpdateType UpdateType { get; set; }
        
        public bool RaiseEvents { get; set; }

        protected BaseUpdateItem(UpdateType updateType)
        {
            this.UpdateType = updateType;            
        }
    }
}
