/*
 * Groups the carry-on and checked baggage and the four on-board amenities of a leg or an
 * itinerary. Both constructors create every baggage member, so none starts null. InitProperties
 * cascades to all six members so each sets its color and text.
 */
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    public sealed class LegAmenitiesViewModel
    {
        public LegBaggageViewModel CarryOnBaggage { get; set; }
        public LegBaggageViewModel CheckedBaggage { get; set; }
        public LegAmenityViewModel Meal { get; set; }
        public LegAmenityViewModel Outlets { get; set; }
        public LegAmenityViewModel Wifi { get; set; }
        public LegAmenityViewModel Entertainment { get; set; }

        /// <summary>
        /// Looks only at meal, outlets, Wifi and entertainment, and ignores both baggage members.
        /// </summary>
        [JsonIgnore]
        public bool AmenitiesVisible => Meal.Visible || Outlets.Visible || Wifi.Visible || Entertainment.Visible;

        public LegAmenitiesViewModel()
        {
            CarryOnBaggage = new LegCarryonBaggageViewModel();
            CheckedBaggage = new LegCheckedBaggageViewModel();
            Meal = new LegAmenityViewModel();
            Outlets = new LegAmenityViewModel();
            Wifi = new LegAmenityViewModel();
            Entertainment = new LegAmenityViewModel();
        }

        /// <summary>
        /// Shares the source's meal, outlets, Wifi and entertainment objects. It does not copy the
        /// source's baggage; it creates new baggage objects with zero pieces and Visible false.
        /// </summary>
        public LegAmenitiesViewModel(LegAmenitiesViewModel source)
        {
            CarryOnBaggage = new LegCarryonBaggageViewModel();
            CheckedBaggage = new LegCheckedBaggageViewModel();
            Meal = source.Meal;
            Outlets = source.Outlets;
            Wifi = source.Wifi;
            Entertainment = source.Entertainment;
        }

        internal void InitProperties()
        {
            CarryOnBaggage.InitProperties();
            CheckedBaggage.InitProperties();
            Meal.InitProperties();
            Outlets.InitProperties();
            Wifi.InitProperties();
            Entertainment.InitProperties();
        }
    }
}
