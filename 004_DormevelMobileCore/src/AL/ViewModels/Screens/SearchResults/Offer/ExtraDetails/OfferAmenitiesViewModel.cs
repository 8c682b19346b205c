/*
 * Holds every amenity row shown for one flight sector in the offer details. The constructor first
 * copies the general amenities (transport type, aircraft, seat, power, food, wifi, entertainment)
 * from the sector. It then creates the three offer-specific rows, has OfferAmenitiesConverter fill
 * them, and adjusts them for the leg details screen. The flow type and screen are kept for the
 * analytics calls.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Mappers;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Amenities;
using Dormevel.Mobile.Core.BL.Data.Models.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails
{
    public class OfferAmenitiesViewModel : AmenitiesViewModel<OfferAmenityViewModel>
    {
        public OfferAmenityViewModel CarryOnBaggage;
        public OfferAmenityViewModel Baggage;
        public OfferAmenityViewModel FareRules;
        private DetailsExtraParameters _extras;
        private readonly FlowType _flowType;
        private readonly GlobalConstants.AnalyticsEvents.ItineraryDetailsType _screen;

        private OfferDetailsAnalytics AnalyticTracker => OfferDetailsAnalytics.Instance;

        public OfferAmenitiesViewModel(FlightSectorNativeApiModel sectorDto,
                                       AirPassengerSectorNativeApiModel passengerInfo,
                                       DetailsExtraParameters extras,
                                       FlowType flowType,
                                       GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
        {
            // extras must be set, and must be non-null, before the init calls, because
            // InitOfferSpecificAmenities reads its repricing and leg details flags.
            _extras = extras;
            _flowType = flowType;
            _screen = screen;

            InitBasicAmenities(sectorDto);
            InitOfferSpecificAmenities(sectorDto, passengerInfo);
        }

        public void OnAmenityOpened()
        {
            // The analytics event is sent only when IsExpanded is false at the time of the call,
            // so a call on an already expanded block reports nothing.
            if (IsExpanded)
            {
                return;
            }

            AnalyticTracker.OnAmenitiesExpanded(_flowType, _screen);
        }

        private void InitBasicAmenities(IAmenitesInfoContainer amenitiesContainer)
        {
            var baseAmenities = SectorAmenitiesConverter.ConvertToViewModel<OfferAmenityViewModel>(amenitiesContainer);
            // When the converter returns null, the inherited amenity rows stay unset.
            if (baseAmenities == null)
            {
                return;
            }

            TransportType = baseAmenities.TransportType;
            Aircraft = baseAmenities.Aircraft;
            // Any transport type other than an aircraft gets a fixed override color on the
            // aircraft icon. An empty string means no override, which makes IsOverridenColor
            // false.
            Aircraft.OverridenIconColor = TransportType != AircraftTransportType.Aircraft ? "#FA6C7D" : string.Empty;
            Seat = baseAmenities.Seat;
            Power = baseAmenities.Power;
            Food = baseAmenities.Food;
            Wifi = baseAmenities.Wifi;
            Entertainment = baseAmenities.Entertainment;
        }

        private void InitOfferSpecificAmenities(FlightSectorNativeApiModel sectorDto,
                                                AirPassengerSectorNativeApiModel passengerInfo)
        {
            // The rows must exist before MapOnViewModel runs, because it writes into them
            // directly.
            CarryOnBaggage = new OfferAmenityViewModel();
            Baggage = new OfferAmenityViewModel();
            FareRules = new OfferAmenityViewModel();

            OfferAmenitiesConverter.MapOnViewModel(this, sectorDto, passengerInfo, _extras.IsRepriced, _flowType, _screen);

            // On the leg details screen the fare rules row is marked as having no info, and the
            // baggage buttons get empty titles, which hides them through ShowButton.
            if (_extras.IsLegDetailsScreen)
            {
                FareRules.IsNoInfo = true;
                Baggage.ButtonTitle = string.Empty;
                CarryOnBaggage.ButtonTitle = string.Empty;
            }
        }
    }
}
