/*
 * Update request for the PlaceCover type; the location list starts empty and callers fill it
 * through the read-only list reference.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Model
{
    public sealed class PlaceCoverUpdateParams : BaseUpdateItem
    {
        public List<string> LocationsList { get; }

        public PlaceCoverUpdateParams() : base(UpdateType.PlaceCover)
        {
            LocationsList = new List<string>();
        }
    }
}
