/*
 * Update request for the CarrierUris type, holding an optional hash code that stays null unless
 * the caller passes one.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Model
{
    public sealed class CarrierUrisUpdateItem : BaseUpdateItem
    {
        public int? HashCode;

        public CarrierUrisUpdateItem(int? hashCode = null) : base(UpdateType.CarrierUris)
        {
            HashCode = hashCode;
        }
    }
}
