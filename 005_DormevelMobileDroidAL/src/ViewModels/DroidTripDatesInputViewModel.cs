/*
 * An Android subclass of TripDatesInputViewModel that supplies the trip duration text template
 * from app strings and passes the analytics dependency to the base.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Droid.AL.ViewModels
{
    public class DroidTripDatesInputViewModel : TripDatesInputViewModel
    {
        protected override string DurationTextTemplate => AppStrings.SearchWizard_DatesInputScreen_TripDurationContinue;

        public DroidTripDatesInputViewModel(IMulticityAnalytics summaryAnalytics) : base(summaryAnalytics)
        {
        }
    }
}
