/*
 * View model for the calendar screen where a trip's departure date and, for round trips, its
 * return date are picked. It serves the regular search flow, edits from the search summary, and
 * changing the dates of a booking. Once the navigation parameter is handled, a Behaviour subclass
 * is chosen by flow type. Init then loads dates, calendar bounds, locations and booked dates from
 * the search wizard and leaves each flow-specific decision to that behaviour. When the view
 * appears, dates are preselected or a scroll target is set, and SetDates orders newly picked dates
 * and refreshes texts and buttons. ValidateAndContinue writes the dates back to the wizard, may
 * show a short-stay warning first, and lets the behaviour navigate on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm
{
    public class TripDatesInputViewModel : BaseFlightSearchFormViewModel
    {
        #region fields
        /// <summary>
        /// Notified when the departure date is changed, before the dates are saved.
        /// </summary>
        private readonly IMulticityAnalytics _summaryAnalytics;

        /// <summary>
        /// Created in OnNavigationParameterHandled. Init, SetDates and the IsFlexibleDates setter
        /// all call it, so the navigation parameter must be handled first.
        /// </summary>
        private Behaviour _behaviour;

        /// <summary>
        /// Index of the edited leg for multi-city trips, otherwise -1; passed unchanged to the
        /// search wizard lookups.
        /// </summary>
        private int _legIndex;

        private bool _isFlexibleDates;
        #endregion

        #region properties
        public DateTime DepartureDate { get; private set; }
        public DateTime ReturnDate { get; private set; }

        /// <summary>
        /// These stay default(DateTime) outside the change-dates flow or when the wizard has no
        /// booked date. default(DateTime) equals DateTime.MinValue, so this matches the empty-date
        /// checks used for the picked dates.
        /// </summary>
        public DateTime BookedDepartureDate { get; private set; }
        public DateTime BookedReturnDate { get; private set; }

        public bool DisplayNormalDates { get; private set; }
        public bool DisplayBookedDates { get; private set; }

        public bool ShouldScrollToDate { get; set; }
        public bool ShouldPreselectBookedDates { get; private set; }
        public DateTime ScrollToDate { get; private set; }
        /// <summary>
        /// Filled when the view appears and holds zero, one or two dates, depending on which dates
        /// are valid or changeable.
        /// </summary>
        public DateTime[] PreselectedDates { get; private set; }

        public bool BookedDepartureDateLabelVisible { get; private set; }
        public string BookedDepartureDateText { get; private set; }

        public bool BookedReturnDateLabelVisible { get; private set; }
        public string BookedReturnDateText { get; private set; }

        public bool DepartureChangeable { get; private set; }
        public bool ReturnChangeable { get; private set; }

        public string OriginLocationId { get; private set; }
        public string OriginCity { get; private set; }

        public string DepratureDateText { get; private set; }
        /// <summary>
        /// DateTime.MinValue marks a date that has not been picked.
        /// </summary>
        public bool DepratureIsEmptyDate => DepartureDate == DateTime.MinValue;

        public string DestinationLocationId { get; private set; }
        public string DestinationCity { get; private set; }

        public string ReturnDateText { get; private set; }
        public bool ReturnIsEmptyDate => ReturnDate == DateTime.MinValue;

        public TripType TripType { get; set; } = TripType.RoundTrip;

        public DateTime MinDisplayCalendarDate { get; private set; }
        public DateTime MaxDisplayCalendarDate { get; private set; }
        public DateTime MinCalendarDate { get; private set; }
        public DateTime MaxCalendarDate { get; private set; }
        /// <summary>
        /// Distinct calendar days already used by the other multi-city legs; empty for other trip
        /// types.
        /// </summary>
        public DateTime[] OtherLegsDates { get; private set; }

        public bool ShowTripTypeSwitcher { get; private set; }
        public bool ShowFlexibleDatesControl { get; private set; }
        public bool IsFlexibleDates
        {
            get
            {
                return _isFlexibleDates;
            }
            set
            {
                // Every set reformats the date texts through the behaviour, so it can't be set
                // before the behaviour exists.
                _isFlexibleDates = value;
                OnFlexibleDatesChanged();
            }
        }

        public string FlexibleDatesText { get; private set; }

        public bool ShowContinueButton { get; private set; }
        /// <summary>
        /// Any flow other than Regular shows the Done title.
        /// </summary>
        public string ContinueButtonText
            => NavigationParameter.InputFlow != FlowType.Regular
            ?
            AppStrings.DoneButton :
            AppStrings.SearchWizard_DatesIputScreen_ContinueBtnTitle;

        public bool ShowTripDuration { get; private set; }
        protected virtual string DurationTextTemplate
            => AppStrings.SearchWizard_DatesInputScreen_TripDurationText;
        public string TripDurationText { get; private set; }
        #endregion

        private string _caller => typeof(TripDatesInputViewModel).Name;

        #region ctor
        public TripDatesInputViewModel(IMulticityAnalytics summaryAnalytics)
        {
            _summaryAnalytics = summaryAnalytics;
        }

        protected override void OnNavigationParameterHandled()
        {
            base.OnNavigationParameterHandled();

            // Rebuilt each time a navigation parameter is handled; null when there is none.
            _behaviour = CreateBehaviour();
        }

        private Behaviour CreateBehaviour()
        {
            if (NavigationParameter == null)
            {
                return null;
            }

            if (NavigationParameter.InputFlow == FlowType.ChangeDates)
            {
                return new ChangeDatesBehaviour(this);
            }
            else if (NavigationParameter.InputFlow == FlowType.Regular)
            {
                return new RegularBehaviour(this);
            }
            // Any flow other than ChangeDates and Regular is treated as an edit from the search
            // summary.
            return new RegularSummaryBehaviour(this);
        }
        #endregion

        #region IScreenNavigable
        public override void ViewCreated()
        {
            base.ViewCreated();
            OnScreenOpenedAnalytics();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Runs on each appearance and reads ShouldPreselectBookedDates, the dates and the
            // calendar bounds, so these must be set before the view appears.
            CheckPreselectedDates();
        }
        #endregion

        #region public methods
        public void Init()
        {
            var searchModel = SearchWizard.GetSearchModel();
            // Read from the wizard on each Init, replacing the RoundTrip default.
            TripType = searchModel.Flights.TripType;

            bool isMultiCity = TripType == TripType.MultiCity;
            _legIndex = isMultiCity ? NavigationParameter.LegIndex : -1;

            FlexibleDatesText = string.Format(AppStrings.SearchWizard_DatesIputScreen_FlexibleDatesText, FlexibleDatesPartText);

            var legs = searchModel.Flights.Legs;
            if (isMultiCity)
            {
                // ElementAtOrDefault yields null for an index out of range, so such a leg counts
                // as not flexible.
                IsFlexibleDates = (legs.ElementAtOrDefault(_legIndex)?.DepartDateOffsetPositive ?? 0) > 0;
            }
            else
            {
                // For one-way and round trips the flag is on when any leg has a positive offset.
                IsFlexibleDates = legs.Any(l => l.DepartDateOffsetPositive > 0);
            }
            // Must run before InitMinMaxDisplayDates, which reads OtherLegsDates.
            InitOtherLegsDates(legs, isMultiCity);

            // .Value throws InvalidOperationException when the wizard returns null, so both dates
            // must be available here.
            DepartureDate = SearchWizard.GetDepartureDate(_legIndex).Value;
            ReturnDate = SearchWizard.GetReturnDate().Value;

            // Booked dates are loaded before the display bounds so InitMinMaxDisplayDates can
            // include them.
            _behaviour.SetupBookedDates();

            _behaviour.SetupChangeableProperties();
            ShowTripTypeSwitcher = _behaviour.ShouldShowTripTypeSwitcher();

            var calendarDates = SearchWizard.GetCalendarDates(_legIndex, NavigationParameter.InputFlow);
            MinCalendarDate = calendarDates.minDate;
            MaxCalendarDate = calendarDates.maxDate;
            // Needs the calendar bounds just set, the other legs' dates and the booked dates.
            InitMinMaxDisplayDates();

            DisplayNormalDates = _behaviour.GetDisplayNormalDates();
            // Sets DisplayBookedDates and the booked labels; in the change-dates flow these
            // compare booked dates with the dates loaded above.
            _behaviour.SetupBookedDateProperties();

            var departurePoint = SearchWizard.GetOrigin(_legIndex);
            OriginLocationId = GetLocationId(departurePoint);
            OriginCity = departurePoint?.ShortName ?? string.Empty;

            var destinationPoint = SearchWizard.GetDestination(_legIndex);
            DestinationLocationId = GetLocationId(destinationPoint);
            DestinationCity = destinationPoint?.ShortName ?? string.Empty;

            // Texts are built last, once dates, trip type and the flexible flag are final.
            SetDepartureReturnDatesText();
        }

        private void InitOtherLegsDates(List<LegSearchModel> searchModelLegs, bool isMultiCity)
        {
            if(!isMultiCity)
            {
                OtherLegsDates = Array.Empty<DateTime>();
                return;
            }

            // A set drops duplicates when several legs fall on one day.
            var otherDates = new HashSet<DateTime>();
            for (int i = 0; i < searchModelLegs.Count; i++)
            {
                if(i == _legIndex)
                {
                    continue;
                }

                var departureDate = SearchWizard.GetDepartureDate(i);
                // Legs with no date, null or DateTime.MinValue, are left out, and times are cut to
                // the date.
                if ((departureDate != null) && (departureDate != DateTime.MinValue))
                {
                    otherDates.Add(departureDate.Value.Date);
                }
            }
            OtherLegsDates = otherDates.ToArray();
        }

        public void SetDates(DateTime date1, DateTime date2)
        {
            // Decides which picked date departs. For example, date1 = 10 Jul and date2 = 5 Jul
            // give false XOR false, so 5 Jul departs and 10 Jul returns. date1 = 10 Jul and date2
            // = MinValue give false XOR true, so 10 Jul departs with no return. date1 = MinValue
            // always gives false, so date2 departs.
            bool isDate1Before = date1 != DateTime.MinValue && (date1 <= date2 ^ date2 == DateTime.MinValue);

            if (isDate1Before)
            {
                DepartureDate = date1;
                // Outside round trips the return is cleared, whatever the second date was.
                ReturnDate = TripType == TripType.RoundTrip ? date2 : DateTime.MinValue;
            }
            else
            {
                DepartureDate = date2;
                ReturnDate = TripType == TripType.RoundTrip ? date1 : DateTime.MinValue;
            }
            SetDepartureReturnDatesText();

            // Must follow the date assignment, because button, duration and booked-label state
            // derive from the new dates.
            UpdateDateRelatedProperties();
        }

        public void ValidateAndContinue()
        {
            try
            {
                // The check saves the dates to the wizard through TrySetTripDates; a false result
                // ends here without navigating.
                if (IsDateFormValid())
                {
                    // Short-stay checks are skipped for multi-city trips and for the change-dates
                    // flow.
                    bool shouldShowShortStay =
                        TripType != TripType.MultiCity &&
                        NavigationParameter.InputFlow != FlowType.ChangeDates;

                    if (shouldShowShortStay
                        && SearchWizard.IsShortStaySuspected(NavigationParameter.InputFlow, out List<GeoLocationModel> locations, out List<double> minDurations))
                    {
                        // NavigateToNextStep is passed as the warning's continuation instead of
                        // being called directly.
                        ShowShortStayWarning(locations, minDurations, NavigateToNextStep);
                    }
                    else
                    {
                        NavigateToNextStep();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from validation, saving or navigation is logged under this class
                // name and reported instead of propagating.
                Logger.Error(_caller, ex.Message, ex);
                ShowSomethingWentWrong(null, ex);
            }
        }

        protected override string GetFormattedChangeDates(DateTime date)
        {
            return date.FormattedDateAllowingShortYear();
        }

        public override void NavigateBack()
        {
            // A null parameter short-circuits before _behaviour is used; a behaviour returning
            // false falls back to the default back navigation.
            if (NavigationParameter == null || !_behaviour.NavigateBack())
            {
                base.NavigateBack();
            }
        }

        public void TrackTripTypeSelected()
        {
            // Only round trip is told apart; any other trip type is tracked as one way.
            AnalyticsTracker.TrackEvent(TripType == TripType.RoundTrip ?
                GlobalConstants.AnalyticsEvents.FlightSearch.RT_Selected :
                GlobalConstants.AnalyticsEvents.FlightSearch.OW_Selected);
        }

        public void TrackFlexibleDatesSelected()
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FlightSearch.FlexibleDates);
        }

        public void TrackDates()
        {
            if (TripType == TripType.MultiCity)
            {
                return;
            }

            var eventParamValue = new Dictionary<string, string>
            {
                { GlobalConstants.AnalyticsEvents.FlowTypeParamKey, SearchResults.Analytics.FlowTypeAnalyticsHelper.GetAnalyticsFlowType(NavigationParameter.InputFlow).ToString() }
            };
            // A set return means the second date was picked; with neither date set, no event is
            // sent.
            if (ReturnDate == DateTime.MinValue)
            {
                if (DepartureDate != DateTime.MinValue)
                {
                    AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FlightSearch.DepartureSelected, eventParamValue);
                }
            }
            else
            {
                AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FlightSearch.ReturnSelected, eventParamValue);
            }
        }
        #endregion

        #region private methods
        private void InitMinMaxDisplayDates()
        {
            // The set always holds both calendar bounds, so Min and Max never run on an empty
            // sequence.
            var allDates = new HashSet<DateTime>(OtherLegsDates);
            allDates.Add(MinCalendarDate);
            allDates.Add(MaxCalendarDate);
            if (BookedDepartureDate != default(DateTime))
            {
                allDates.Add(BookedDepartureDate);
            }
            if (BookedReturnDate != default(DateTime))
            {
                allDates.Add(BookedReturnDate);
            }

            var minDate = allDates.Min();
            // Moves back to the first day of the month so the calendar opens on a full month; for
            // example, 17 Mar gives AddDays(-16) = 1 Mar.
            MinDisplayCalendarDate = minDate.Date.AddDays(1 - minDate.Day);

            var maxDate = allDates.Max();
            // Shows 30 days past the latest relevant date; for example, 20 Aug runs through 19
            // Sep.
            MaxDisplayCalendarDate = maxDate.Date.AddDays(30);
        }

        private void NavigateToNextStep()
        {
            // Without a parameter there is no behaviour, so the base back navigation is called
            // directly, skipping this class's override.
            if (NavigationParameter == null)
            {
                base.NavigateBack();
                return;
            }

            _behaviour.NavigateToNextStep();

            var eventParamValue = new Dictionary<string, string>
            {
                { GlobalConstants.AnalyticsEvents.FlowTypeParamKey, SearchResults.Analytics.FlowTypeAnalyticsHelper.GetAnalyticsFlowType(NavigationParameter.InputFlow).ToString() }
            };
            // The confirm event is tracked after the behaviour has navigated.
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FlightSearch.ConfirmDates, eventParamValue);
        }

        private void CheckPreselectedDates()
        {
            // Only ChangeDatesBehaviour ever sets this flag to true.
            if (ShouldPreselectBookedDates)
            {
                SetupPreselectingBookedDates();
                return;
            }

            SetupPreselectingNormalDates();
        }

        private void SetupPreselectingBookedDates()
        {
            ShouldScrollToDate = true;

            var changeableDates = new List<DateTime>();
            // Only dates the user may change are preselected, and empty dates are skipped.
            if (DepartureChangeable && (DepartureDate != DateTime.MinValue))
            {
                changeableDates.Add(DepartureDate);
            }
            if (ReturnChangeable && (ReturnDate != DateTime.MinValue))
            {
                changeableDates.Add(ReturnDate);
            }

            PreselectedDates = changeableDates.ToArray();

            // With any date preselected, no scroll target is computed.
            if(PreselectedDates.Any())
            {
                return;
            }

            // Without preselection, the target is the booked return if set, else the booked
            // departure. A target before MinCalendarDate is replaced.
            var scrollTo = BookedReturnDate != default(DateTime) ? BookedReturnDate : BookedDepartureDate;
            if(scrollTo < MinCalendarDate)
            {
                scrollTo = GetOtherMaxOrCalendarMinDate();
            }

            ScrollToDate = scrollTo;
        }

        private void SetupPreselectingNormalDates()
        {
            // A departure before MinCalendarDate is invalid. A return is valid only for a round
            // trip with a valid departure and a set return not after MaxCalendarDate.
            bool isDepartureValid = DepartureDate != default(DateTime) && DepartureDate >= MinCalendarDate;
            bool isReturnValid = TripType == TripType.RoundTrip && isDepartureValid && ReturnDate != default(DateTime) && ReturnDate <= MaxCalendarDate;

            if (!isDepartureValid)
            {
                // An invalid departure clears both dates, so a return never survives alone.
                ReturnDate = DepartureDate = DateTime.MinValue;
            }

            if (isReturnValid)
            {
                PreselectedDates = new[] { DepartureDate, ReturnDate };
            }
            else if (isDepartureValid)
            {
                PreselectedDates = new[] { DepartureDate };
            }
            else
            {
                ScrollToDate = GetOtherMaxOrCalendarMinDate();
            }

            // Set in every branch, including when dates are only preselected.
            ShouldScrollToDate = true;
        }

        private DateTime GetOtherMaxOrCalendarMinDate()
        {
            // For example, MinCalendarDate 1 Jun with other dates {20 May, 10 Jun} gives 10 Jun,
            // and {20 May} alone gives 1 Jun. Once any date lies after the minimum, the maximum is
            // taken over all other dates.
            return OtherLegsDates.Any(d => d > MinCalendarDate)
                ? OtherLegsDates.Max()
                : MinCalendarDate;
        }

        private void UpdateDateRelatedProperties()
        {
            // Starts from the behaviour's default, then narrowed: the control also needs at least
            // one picked date.
            ShowFlexibleDatesControl = _behaviour.ShouldShowFlexibleDatesControlBeDefault();
            if (TripType == TripType.RoundTrip)
            {
                ShowFlexibleDatesControl = ShowFlexibleDatesControl && (DepartureDate != DateTime.MinValue || ReturnDate != DateTime.MinValue);
                // Round trips can continue only with both dates picked.
                ShowContinueButton = DepartureDate != DateTime.MinValue && ReturnDate != DateTime.MinValue;
                ShowTripDuration = ShowContinueButton;
                if (ShowTripDuration)
                {
                    //Adding 1 day, because [departure - return] is calculating difference only. But if we go from 16.07.2018 to 16.07.2018 duration will be 1 day
                    TimeSpan difference = ReturnDate.Date - DepartureDate.Date;
                    // A difference below one day, including a negative one, shows as 1. For
                    // example, 16 Jul to 20 Jul is 4 days apart and shows 5.
                    int tripDurationDays = difference.TotalDays < 1
                        ? 1
                        : (int)difference.TotalDays + 1;
                    TripDurationText = string.Format(DurationTextTemplate, tripDurationDays, Formatting.GetPluralEnding(tripDurationDays, false));
                }
                else
                {
                    TripDurationText = string.Empty;
                }
            }
            else
            {
                bool hasDate = DepartureDate != DateTime.MinValue;

                ShowFlexibleDatesControl = ShowFlexibleDatesControl && hasDate;
                ShowContinueButton = hasDate;
                ShowTripDuration = false;
                TripDurationText = string.Empty;
            }

            // Re-run so the booked-date labels follow the newly picked dates.
            DisplayNormalDates = _behaviour.GetDisplayNormalDates();
            _behaviour.SetupBookedDateProperties();
        }

        private bool IsDateFormValid()
        {
            // Reads the stored departure for NavigationParameter.LegIndex before TrySetTripDates
            // overwrites it; a null stored date sends no analytics.
            if (SearchWizard.GetDepartureDate(NavigationParameter.LegIndex) is DateTime oldDate
                    && DepartureDate != oldDate)
            {
                _summaryAnalytics.OnSetNewDate(TripType == TripType.MultiCity, NavigationParameter.InputFlow);
            }

            // Round trips send the departure and return, other trips the departure alone; the
            // flexible offset is DefaultFlexibleDays or 0.
            return SearchWizard.TrySetTripDates(new TripDatesModel
            {
                TripType = TripType,
                FlexibleDatesOffset = IsFlexibleDates ? DefaultFlexibleDays : 0,
                DepartureDates = TripType == TripType.RoundTrip ? new[] { DepartureDate, ReturnDate } : new[] { DepartureDate },
                LegIndex = _legIndex
            }, NavigationParameter.InputFlow);
        }

        private void SetDepartureReturnDatesText()
        {
            // True for both regular behaviours and false in the change-dates flow.
            var canUseDayLiteral = _behaviour.CanUseDayLiteralForDates();
            DepratureDateText = GetFormattedDate(DepartureDate, IsFlexibleDates, canUseDayLiteral);
            ReturnDateText = TripType == TripType.RoundTrip ? GetFormattedDate(ReturnDate, IsFlexibleDates, canUseDayLiteral) : string.Empty;
        }

        private static string GetLocationId(GeoLocationModel locationModel)
        {
            if (locationModel == null)
            {
                return string.Empty;
            }

            // City locations are identified by MetroID, others by LocationID; a null id becomes an
            // empty string.
            return locationModel.IsCity ? (locationModel.MetroID ?? string.Empty) : (locationModel.LocationID ?? string.Empty);
        }

        private void OnFlexibleDatesChanged()
        {
            SetDepartureReturnDatesText();
        }
        #endregion

        #region helper types
        /// <summary>
        /// One subclass per flow type decides booked dates, editability, visibility flags and
        /// navigation targets. It writes results straight into the view model's private setters.
        /// </summary>
        private abstract class Behaviour
        {
            /// <summary>
            /// A weak reference, so the behaviour does not keep the view model alive; GetViewModel
            /// returns null once the view model is collected.
            /// </summary>
            private readonly WeakReference<TripDatesInputViewModel> _viewModel;

            public abstract void SetupBookedDates();

            public abstract void SetupChangeableProperties();

            public abstract bool ShouldShowTripTypeSwitcher();

            public abstract void SetupBookedDateProperties();

            public abstract bool GetDisplayNormalDates();

            public abstract bool ShouldShowFlexibleDatesControlBeDefault();

            public abstract bool CanUseDayLiteralForDates();

            public abstract void NavigateToNextStep();

            public abstract bool NavigateBack();

            protected Behaviour(TripDatesInputViewModel viewModel)
            {
                _viewModel = new WeakReference<TripDatesInputViewModel>(viewModel);
            }

            protected TripDatesInputViewModel GetViewModel()
            {
                _viewModel.TryGetTarget(out TripDatesInputViewModel vm);
                return vm;
            }

            protected void NavigateBackToSummary()
            {
                var vm = GetViewModel();
                // Returns to the search summary with the same navigation parameter.
                vm.Navigator.BackTo(new SingleScreen(typeof(SearchSummaryViewModel), vm.NavigationParameter));
            }
        }

        private class ChangeDatesBehaviour : Behaviour
        {
            public ChangeDatesBehaviour(TripDatesInputViewModel viewModel) :
                base(viewModel)
            {
            }

            public override void SetupBookedDates()
            {
                var vm = GetViewModel();

                var wizard = vm.SearchWizard;
                // A missing booked date becomes default(DateTime), which later checks read as not
                // booked.
                vm.BookedDepartureDate = wizard.GetBookedDepartureDate(vm._legIndex) ?? default(DateTime);
                vm.BookedReturnDate = wizard.GetBookedReturnDate() ?? default(DateTime);
            }

            public override void SetupChangeableProperties()
            {
                var vm = GetViewModel();

                var wizard = vm.SearchWizard;
                if (vm.TripType == TripType.RoundTrip)
                {
                    // Round trips check legs 0 and 1. Other trips check the edited leg and always
                    // allow the return.
                    vm.DepartureChangeable = wizard.CanModifyLegDate(0);
                    vm.ReturnChangeable = wizard.CanModifyLegDate(1);
                }
                else
                {
                    vm.DepartureChangeable = wizard.CanModifyLegDate(vm._legIndex);
                    vm.ReturnChangeable = true;
                }
            }

            public override bool ShouldShowTripTypeSwitcher()
            {
                return false;
            }

            public override void SetupBookedDateProperties()
            {
                var vm = GetViewModel();

                var bookedDepartureDate = vm.BookedDepartureDate;
                // A label appears only when a booked date exists and falls on a different day than
                // the current pick.
                bool bookedDepartureDateLabelVisible = BookedDateLabelVisible(bookedDepartureDate, vm.DepartureDate);
                vm.BookedDepartureDateText = BookedDateText(bookedDepartureDateLabelVisible, bookedDepartureDate);
                vm.BookedDepartureDateLabelVisible = bookedDepartureDateLabelVisible;

                var bookedReturnDate = vm.BookedReturnDate;
                bool bookedReturnDateLabelVisible = BookedDateLabelVisible(bookedReturnDate, vm.ReturnDate);
                vm.BookedReturnDateText = BookedDateText(bookedReturnDateLabelVisible, bookedReturnDate);
                vm.BookedReturnDateLabelVisible = bookedReturnDateLabelVisible;

                // Assigned before ShouldPreselectBookedDates, which reads DisplayBookedDates back
                // from the view model.
                vm.DisplayBookedDates = GetDisplayBookedDates();
                vm.ShouldPreselectBookedDates = ShouldPreselectBookedDates(vm);
            }

            public override bool GetDisplayNormalDates()
            {
                return true;
            }

            public override bool ShouldShowFlexibleDatesControlBeDefault()
            {
                return false;
            }

            public override bool CanUseDayLiteralForDates()
            {
                return false;
            }

            public override void NavigateToNextStep()
            {
                NavigateBackToSummary();
            }

            public override bool NavigateBack()
            {
                // false lets the view model run the default back navigation.
                return false;
            }

            private bool GetDisplayBookedDates()
            {
                var vm = GetViewModel();
                var displayBookedDates = vm.BookedDepartureDate != default(DateTime);
                if (vm.TripType == TripType.RoundTrip)
                {
                    // For round trips, either booked date is enough to show the booked dates.
                    displayBookedDates |= vm.BookedReturnDate != default(DateTime);
                }
                return displayBookedDates;
            }

            private bool BookedDateLabelVisible(DateTime booked, DateTime normal)
            {
                return booked != default(DateTime) && (booked.Date != normal.Date);
            }

            private string BookedDateText(bool visible, DateTime booked)
            {
                var vm = GetViewModel();
                return visible
                    ? vm.GetFormattedDate(booked, false, false)
                    : string.Empty;
            }

            private bool ShouldPreselectBookedDates(TripDatesInputViewModel viewModel)
            {
                // Round trips preselect booked dates only when both dates are changeable and the
                // current departure is not before today. Other trip types only need the booked
                // dates to be displayed.
                var departureDateInPast = viewModel.DepartureDate < DateTime.Today;
                if (viewModel.TripType == TripType.RoundTrip)
                {
                    return viewModel.DisplayBookedDates && viewModel.DepartureChangeable && viewModel.ReturnChangeable && !departureDateInPast;
                }
                return viewModel.DisplayBookedDates;
            }
        }

        private class RegularBehaviour : Behaviour
        {
            public RegularBehaviour(TripDatesInputViewModel viewModel) :
                base(viewModel)
            {
            }

            /// <summary>
            /// Regular searches have no booking, so booked dates stay default.
            /// </summary>
            public override void SetupBookedDates()
            {
            }

            public override void SetupChangeableProperties()
            {
                var vm = GetViewModel();
                vm.DepartureChangeable = true;
                vm.ReturnChangeable = true;
            }

            public override bool ShouldShowTripTypeSwitcher()
            {
                var vm = GetViewModel();
                return vm.TripType != TripType.MultiCity;
            }

            public override void SetupBookedDateProperties()
            {
            }

            public override bool GetDisplayNormalDates()
            {
                return true;
            }

            public override bool ShouldShowFlexibleDatesControlBeDefault()
            {
                return true;
            }

            public override bool CanUseDayLiteralForDates()
            {
                return true;
            }

            public override void NavigateToNextStep()
            {
                var vm = GetViewModel();
                vm.Navigator.NavigateTo(new SingleScreen(typeof(PassengersCabinSelectionViewModel), vm.NavigationParameter));
            }

            public override bool NavigateBack()
            {
                var vm = GetViewModel();

                var navigationParameter = vm.NavigationParameter;
                // Mutates the shared navigation parameter before going back, so the locations
                // screen gets ResetSearchWizard false and Destination as the selected kind.
                navigationParameter.ResetSearchWizard = false;
                navigationParameter.SelectedLocationKind = LocationKind.Destination;
                vm.Navigator.BackTo(new SingleScreen(typeof(LocationsInputViewModel), navigationParameter));

                // true tells the view model the back navigation is done.
                return true;
            }
        }

        /// <summary>
        /// Like the regular flow, except that continuing returns to the search summary and back
        /// uses the default navigation.
        /// </summary>
        private class RegularSummaryBehaviour : RegularBehaviour
        {
            public RegularSummaryBehaviour(TripDatesInputViewModel viewModel) :
                base(viewModel)
            {
            }

            public override void NavigateToNextStep()
            {
                NavigateBackToSummary();
            }

            public override bool NavigateBack()
            {
                return false;
            }
        }
        #endregion 
    }
}
