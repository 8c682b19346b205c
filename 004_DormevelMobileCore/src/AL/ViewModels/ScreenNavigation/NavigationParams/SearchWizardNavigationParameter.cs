/*
 * Carries search wizard navigation state: a leg index, reset and past-search flags, location kind,
 * flow and passenger helper type. It also holds the analytics and failed-search data it shares
 * with other search process parameters.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
    using Dormevel.Mobile.Core.BL.Data.Models;
    using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

    using AL.ViewModels.ScreenNavigation.Contracts;
    public class SearchWizardNavigationParameter : ISearchProcessNavigationParameter, IAnalyticsScreenSourceContainer
    {
        /// <summary>
        /// Stays -1 unless a caller sets a leg.
        /// </summary>
        public int LegIndex { get; set; } = -1;
        public bool ResetSearchWizard;
        public SearchWizardNavigationParameter()
        {
        }

        /// <summary>
        /// Copies only the analytics source, the open-event flag and the failed-search data. A null
        /// source leaves them at their defaults, and the wizard-specific fields are never taken
        /// from it.
        /// </summary>
        public SearchWizardNavigationParameter(ISearchProcessNavigationParameter searchProcessNavigation)
        {
            if (searchProcessNavigation != null)
            {
                AnalyticsScreenSource = searchProcessNavigation.AnalyticsScreenSource;
                OpenEventTracked = searchProcessNavigation.OpenEventTracked;
                FailedSearchNavigation = searchProcessNavigation.FailedSearchNavigation;
            }
        }

        public bool PastSearchBased { get; set; } = false;
        public string AnalyticsScreenSource { get; set; }
        public bool OpenEventTracked { get; set; }

        public FailedSearchNavigation FailedSearchNavigation { get; set; }
        public LocationKind SelectedLocationKind { get; set; }
        public FlowType InputFlow { get; set; }
        public PassengersCabinHelperType PassengersCabinHelperType { get; set; }
    }
}
