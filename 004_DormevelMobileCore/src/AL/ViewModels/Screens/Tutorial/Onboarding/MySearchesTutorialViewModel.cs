/*
 * Onboarding page for My Searches, with tip texts, the Next button text and a sample
 * MySearchItemViewModel. The sample is built on the first read of MySearchItem and then reused.
 */
using System;
using BRIRIBEX.Web.Models.Enums;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.MySearches;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial.Onboarding
{
    public class MySearchesTutorialViewModel : PageViewModelBase
    {
        private MySearchItemViewModel _mySearchItem;
        public override string TipTextBold => AppStrings.MySearches_OnboardingTutorial_Tip;
        public override string TipTextRegular => AppStrings.MySearches_OnboardingTutorial_TipContinual;
        public override string ButtonText => AppStrings.NextButton_Text;
        public override Action ButtonAction { get; set; }

        public MySearchItemViewModel MySearchItem {
            get {
                return _mySearchItem ?? (_mySearchItem = GetTutorialMock());
            }
        }

        private MySearchItemViewModel GetTutorialMock()
        {
            // Unlike the feed sample, this one has interaction enabled and is trackable.
            // ViewDateUtc is taken at the first read, so it stays fixed for this view model. The
            // price is 5115 with an offset amount of 100, in USD.
            return new MySearchItemViewModel {
                ViewDateUtc = DateTime.UtcNow,
                OffsetPosted = new DateTime(2018, 9, 12),
                InteractionEnabled = true,
                TripType = TripType.RoundTrip,
                IsTrackable = true,
                DepartureLocationName = "London",
                ArrivalLocationName = "Los Angeles",
                CabinType = AircraftCabinEnum.PremimumEconomyClass,
                PriceAmount = 5115M,
                OffsetAmount = 100M,
                Currency = "USD",
                DepartureDate = new DateTime(2018, 3, 20),
                ReturnDate = new DateTime(2018, 3, 27)
            };
        }
    }
}
