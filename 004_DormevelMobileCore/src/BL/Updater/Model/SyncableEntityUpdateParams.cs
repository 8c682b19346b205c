/*
 * Update request whose type the caller supplies instead of a subclass fixing it, carrying no extra
 * data.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Model
{
    public class SyncableEntityUpdateParams : BaseUpdateItem
    {
        public SyncableEntityUpdateParams(UpdateType updateType) : base(updateType)
        {
        }
    }
}
