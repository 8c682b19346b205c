/*
 * Holds six amenity entries of the given type, each built by the constructor through the new()
 * constraint so none starts null. ShowAmenities starts false, and IsExpanded is left out of JSON.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order
{
    using BL.Data.Models.Search.Offer;
    using Newtonsoft.Json;

    public class AmenitiesViewModel<TAmenity> where TAmenity : AmenityViewModel, new()
    {
        /// <summary>
        /// UI-only state. Because it is not serialized, a JSON round trip leaves it false.
        /// </summary>
        [JsonIgnore] public bool IsExpanded;

        public bool ShowAmenities;

        public AircraftTransportType TransportType;
        public TAmenity Aircraft;
        public TAmenity Seat;
        public TAmenity Power;
        public TAmenity Food;
        public TAmenity Wifi;
        public TAmenity Entertainment;

        public AmenitiesViewModel()
        {
            ShowAmenities = false;
            Aircraft = new TAmenity();
            Seat = new TAmenity();
            Power = new TAmenity();
            Food = new TAmenity();
            Wifi = new TAmenity();
            Entertainment = new TAmenity();
        }
    }
}
