/*
 * View model for the screen that chooses passenger counts and, when supported, the cabin class.
 * When the view appears, it gets a helper of the type named in the navigation parameter and copies
 * the helper's counts and cabin into local fields. It also picks the bottom button's text and
 * action from the input flow. Property setters clamp the counts to fixed ranges, and cabin changes
 * send an analytics event. SelectionFinished writes the values back to the helper and runs the
 * button action only when the helper's Apply returns true.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.BL.SearchFlights;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Extentions;
using BRIRIBEX.Web.Models.Enums;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm
{
    public class PassengersCabinSelectionViewModel : BaseFlightSearchFormViewModel
    {
        /// <summary>
        /// The count bounds are set once in the constructor and used by CheckValues.
        /// </summary>
        private readonly int _minAdultsAmount;
        private readonly int _minChildrenAmount;
        private readonly int _minInfantsAmount;
        private readonly int _maxAdultsAmount;
        private readonly int _maxChildrenAmount;
        private readonly int _maxInfantsAmount;
        private int _adultsAmount;
        private int _childrenAmount;
        private int _infantsAmount;
        private AircraftCabinEnum _cabinType;
        /// <summary>
        /// InitBottomButton picks this action from the input flow. For any flow it does not list,
        /// the action stays null, so SelectionFinished saves the values and does nothing more.
        /// </summary>
        private Action _bottomButtonAction;

        /// <summary>
        /// This helper may hold passenger counts, a cabin type, or both. Init and SetAndValidate
        /// test for each interface separately.
        /// </summary>
        private IHelper _helper;

        protected PassengersCabinHelperType HelperType { get; set; }

        public string AdultsText => AppStrings.Passengers_Adults;
        public string AdultsDescriptionText => AppStrings.Passengers_AdultsDescription;
        public string ChildrenText => AppStrings.Passengers_Children;
        public string ChildrenDescriptionText => AppStrings.Passengers_ChildrenDescription;
        public string InfantsText => AppStrings.Passengers_Infants;
        public string InfantsDescriptionText => AppStrings.Passengers_InfantsDescription;

        /// <summary>
        /// True only when the current helper implements ICabinTypeContainer.
        /// </summary>
        public bool ShowCabinBlock { get; private set; }

        /// <summary>
        /// Every assignment goes through CheckValues, so an out-of-range value is stored clamped;
        /// for example, 10 becomes 8 and 0 becomes 1.
        /// </summary>
        public int AdultsAmount
        {
            get => _adultsAmount;
            set
            {
                _adultsAmount = value;
                CheckValues();
            }
        }

        public int ChildrenAmount
        {
            get => _childrenAmount;
            set
            {
                _childrenAmount = value;
                CheckValues();
            }
        }

        public int InfantsAmount
        {
            get => _infantsAmount;
            set
            {
                _infantsAmount = value;
                CheckValues();
            }
        }

        /// <summary>
        /// Each assignment sends a cabin-selected event, even if the value is unchanged. Init
        /// writes _cabinType directly, so loading the initial cabin sends no event.
        /// </summary>
        public AircraftCabinEnum CabinType
        {
            get => _cabinType;
            set
            {
                _cabinType = value;
                CheckValues();

                TrackCabinTypeChange();
            }
        }

        /// <summary>
        /// The text is built from the current, already clamped counts in the order adults,
        /// children, infants.
        /// </summary>
        public string SummaryText => string.Format(AppStrings.PassengersControl_SummaryText, AdultsAmount, ChildrenAmount, InfantsAmount);

        public string BottomButtonText { get; private set; } = string.Empty;

        /// <summary>
        /// Adults are kept between 1 and 8, and children and infants between 0 and 4 each.
        /// </summary>
        public PassengersCabinSelectionViewModel()
        {
            _minAdultsAmount = 1;
            _minChildrenAmount = 0;
            _minInfantsAmount = 0;
            _maxAdultsAmount = 8;
            _maxChildrenAmount = 4;
            _maxInfantsAmount = 4;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // Init runs on every appearance and reloads the fields from the helper, so unsaved
            // edits are replaced by the helper's values. The bottom button is set up after it.
            Init();
            InitBottomButton();
        }

        public void SelectionFinished()
        {
            // The bottom button action runs only when the helper's Apply reports success.
            bool isSaved = SetAndValidate();

            if (isSaved)
            {
                _bottomButtonAction?.Invoke();
            }
        }

        public string GetCabinTypeTitle(AircraftCabinEnum type)
        {
            return CabinTypeTitles.GetCabinTypeTitle(type);
        }

        protected override void OnNavigationParameterHandled()
        {
            base.OnNavigationParameterHandled();

            // HelperType is taken from the navigation parameter here; Init later uses it to choose
            // the helper.
            HelperType = NavigationParameter.PassengersCabinHelperType;
        }

        protected void Init()
        {
            // Retrieve is called before reading the counts. The fields are then set directly, so
            // CheckValues does not clamp them and no cabin event is sent.
            _helper = PassengerCabinResolver.Instance.GetHelper(HelperType);
            _helper.Retrieve();

            if (_helper is IPassengersContainer passengers)
            {
                _adultsAmount = passengers.AdultsAmount;
                _childrenAmount = passengers.ChildrenAmount;
                _infantsAmount = passengers.InfantsAmount;
            }

            if (_helper is ICabinTypeContainer cabinType)
            {
                _cabinType = cabinType.CabinType;
                ShowCabinBlock = true;
            }
            else
            {
                ShowCabinBlock = false;
            }
        }

        private void TrackCabinTypeChange()
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FlightSearch.CabinSelected, CabinSelectedParams(CabinType));
        }

        private Dictionary<string, string> CabinSelectedParams(AircraftCabinEnum cabinType)
        {
            var cabinCode = cabinType.GetAnalyticsCode();
            return new Dictionary<string, string>
            {
                { GlobalConstants.AnalyticsEvents.FlightSearch.CabinTypeKey, cabinCode.ToString() }
            };
        }

        /// <summary>
        /// Each call clamps all three counts, not just the one that changed; for example, children
        /// 5 becomes 4 and infants -1 becomes 0. The method is virtual, so subclasses can change
        /// the rules.
        /// </summary>
        protected virtual void CheckValues()
        {
            if (_adultsAmount > _maxAdultsAmount)
            {
                _adultsAmount = _maxAdultsAmount;
            }
            else if (_adultsAmount < _minAdultsAmount)
            {
                _adultsAmount = _minAdultsAmount;
            }

            if (_childrenAmount > _maxChildrenAmount)
            {
                _childrenAmount = _maxChildrenAmount;
            }
            else if (_childrenAmount < _minChildrenAmount)
            {
                _childrenAmount = _minChildrenAmount;
            }

            if (_infantsAmount > _maxInfantsAmount)
            {
                _infantsAmount = _maxInfantsAmount;
            }
            else if (_infantsAmount < _minInfantsAmount)
            {
                _infantsAmount = _minInfantsAmount;
            }
        }

        /// <summary>
        /// Only the parts the helper supports are written back. The helper's Apply result decides
        /// whether the selection counts as saved.
        /// </summary>
        protected bool SetAndValidate()
        {
            if (_helper is IPassengersContainer passengers)
            {
                passengers.AdultsAmount = _adultsAmount;
                passengers.ChildrenAmount = _childrenAmount;
                passengers.InfantsAmount = _infantsAmount;
            }

            if (_helper is ICabinTypeContainer cabinType)
            {
                cabinType.CabinType = _cabinType;
            }

            return _helper.Apply();
        }

        private void InitBottomButton()
        {
            // Regular starts a search, and the four editing flows go back. Any other flow leaves
            // the action null and the text empty.
            switch (NavigationParameter.InputFlow)
            {
                case FlowType.Regular:
                    _bottomButtonAction = StartSearch;
                    BottomButtonText = AppStrings.Passengers_BottomButtonSearchFlights;
                    break;
                case FlowType.ChangeFlight:
                case FlowType.Edit:
                case FlowType.ChangeDates:
                case FlowType.MulticityLeg:
                    _bottomButtonAction = NavigateBack;
                    BottomButtonText = AppStrings.Passengers_BottomButtonDone;
                    break;
            }
        }

        /// <summary>
        /// This is async void, so callers cannot await it or catch its exceptions. It checks API
        /// reachability without a loader and stops if unreachable. It then opens the
        /// results-loading screen with FailedSearchNavigation set to BackToCalendar and InputFlow
        /// forced to Regular.
        /// </summary>
        private async void StartSearch()
        {
            var connected = await ConnectionHelper.CheckIsApiReachableWithAlarm(Dormevel.Mobile.Core.Utils.Dialogs.LoaderOption.WithoutLoader);
            if (connected == false) return;

            await Navigator.NavigateTo(new SingleScreen(typeof(SearchResultsLoadingViewModel), new SearchResultsLoadingNavigationParameter(NavigationParameter)
            {
                FailedSearchNavigation = FailedSearchNavigation.BackToCalendar,
                InputFlow = FlowType.Regular
            }));
        }
    }
}
