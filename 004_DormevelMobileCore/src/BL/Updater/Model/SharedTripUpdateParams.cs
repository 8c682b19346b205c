/*
 * Update request for the SharedTrip type; the key list starts empty and callers fill it through
 * the read-only list reference.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Model
{
    public sealed class SharedTripUpdateParams : BaseUpdateItem
    {
        public List<string> KeyList { get; }

        public SharedTripUpdateParams() : base(UpdateType.SharedTrip)
        {
            KeyList = new List<string>();
        }
    }
}
