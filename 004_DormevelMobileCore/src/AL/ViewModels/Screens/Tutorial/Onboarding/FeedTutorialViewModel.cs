/*
 * Onboarding page for the feed, with the feed tip texts, the Next button text and a sample
 * FeedItemViewModel that the page can display. The sample is built on the first read of FeedItem
 * and then cached.
 */
using System;
using BRIRIBEX.Web.Models.Enums;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.Feed;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial.Onboarding
{
    public class FeedTutorialViewModel : PageViewModelBase
    {
        private FeedItemViewModel _feedItemViewModel;

        public override string TipTextBold => AppStrings.Feed_OnboardingTutorial_Tip;
        public override string TipTextRegular => AppStrings.Feed_OnboardingTutorial_TipContinuation;
        public override string ButtonText => AppStrings.NextButton_Text;
        public override Action ButtonAction { get; set; }

        public FeedItemViewModel FeedItem {
            get {
                return _feedItemViewModel ?? (_feedItemViewModel = GetTutorialMock());
            }
        }

        private FeedItemViewModel GetTutorialMock()
        {
            // Interaction is disabled on the sample. Its post time is 22 hours before the first
            // read of FeedItem, and the fare moves from 5335 to 5115, a drop of 220.
            return new FeedItemViewModel {
                InteractionEnabled = false,
                FeedDatePosted = DateTime.UtcNow.AddHours(-22),
                ItemType = AirFareFeedType.PriceChanged,
                TripType = TripType.RoundTrip,
                DepartureLocationName = "London",
                ArrivalLocationName = "Los Angeles",
                CabinType = AircraftCabinEnum.PremimumEconomyClass,
                AmountPrevious = 5335M,
                AmountCurrent = 5115M,
                FeedItemCurrency = "USD",
                Currency = "USD",
                PredictAdvice = AppStrings.PricePredictAdvice_BuyNow,
                DepartureDate = new DateTime(2018, 3, 20),
                ReturnDate = new DateTime(2018, 4, 5)
            };
        }
    }
}
