/*
 * Onboarding page for My Trips, with tip texts, the Next button text and a sample flight sector.
 * The sample is built on the first read of SectorItem and then cached.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial.Onboarding
{
    public class MyTripsTutorialViewModel : PageViewModelBase
    {
        private OrderAirItinerarySectorViewModel _sectorItem;

        public override string TipTextBold => AppStrings.MyTrips_OnboardingTutorial_Tip;
        public override string TipTextRegular => AppStrings.MyTrips_OnboardingTutorial_TipContinual;
        public override string ButtonText => AppStrings.NextButton_Text;
        public override Action ButtonAction { get; set; }

        public OrderAirItinerarySectorViewModel SectorItem {
            get {
                return _sectorItem ?? (_sectorItem = GetTutorialMock());
            }
        }

        private OrderAirItinerarySectorViewModel GetTutorialMock()
        {
            // A single timestamp is taken so that every time below is offset from the same
            // instant. Scheduled departure is at +2h and arrival at +10h55m; actual departure is
            // at +3h and arrival at +11h55m, each one hour after its scheduled time.
            var now = DateTime.UtcNow;

            // The sector index, sector id and virtual id are all 1 in this sample.
            return new OrderAirItinerarySectorViewModel {
                Status = "U",
                DepartureLocation = new BRIRIBEX.Web.Models.Flights.GeoLocationAirportModel() {
                    ShortName = "Amsterdam",
                    LocationID = "AMS",
                    TimeOffsetHrs = 0
                },
                ArrivalLocation = new BRIRIBEX.Web.Models.Flights.GeoLocationAirportModel() {
                    ShortName = "New York",
                    LocationID = "JFK",
                    TimeOffsetHrs = 0
                },
                MarketingFlightNumber = "KL4748",
                SectorIndex = 1,
                SectorId = "1",
                SectorVirtualId = "1",
                DepartureDate = now.AddHours(2),
                ArrivalDate = now.AddHours(10).AddMinutes(55),
                OperationalTimes = new BRIRIBEX.Web.Models.Flights.OperationalTimesModel() {
                    ActualDeparture = now.AddHours(3),
                    ActualArrival = now.AddHours(11).AddMinutes(55)
                }
            };
        }
    }
}
