/*
 * Trip dates with a trip type and a flexible offset. LegIndex starts at -1, so an unset value
 * differs from the first leg.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    
    public class TripDatesModel
    {
        public DateTime[] DepartureDates;
        public TripType TripType;
        public int FlexibleDatesOffset;
        public int LegIndex = -1;
    }
}
