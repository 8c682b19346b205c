/*
 * Drives the alternative-dates calendar screen. Showing the screen asks the search results manager
 * to load the calendar. Results come back as AlternativeDatesCalendarDataPrepared events, which
 * HandleEvent turns into week rows (one row per entry in DepartureDates), selection marks and trip
 * duration, followed by a single AlternativeDatesDataProperty refresh signal. Tapping a day edits
 * _selectedDates in place: one-way trips are restyled locally, and other trip types request a
 * fresh calendar. Done hands _selectedDates to the manager and navigates back. The event
 * subscription lasts from ViewCreated to ViewDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates
{
    public sealed class AlternativeDatesViewModel : BaseScreenViewModel<AlternativeCalendarNavigationParameter>,
        ISubscriber<AlternativeDatesCalendarDataPrepared>
    {
        private const string MonthYearFormatting = "MMM yyyy";
        private const string MonthFormatting = "MMM";
        private const string YearFormatting = "yyyy";

        /// <summary>
        /// Taken from the latest calendar result and null until the first one arrives. Its
        /// DepartureDates array is indexed in parallel with Weeks: entry i is the selected date of
        /// row i.
        /// </summary>
        private Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult.SearchDates _selectedDates;
        /// <summary>
        /// Navigation pattern built only when the search has expired, in ShowSearchExpiredError.
        /// </summary>
        private SearchStateNavigation _itnyStateNavigation;
        private ISearchResultsManager _searchResultsManager;
        private ISearchWizard _searchWizard;
        private ErrorFactoryHub _errorsFactory;
        private IAltDatesCalendarAnalytics _analytics;
        
        /// <summary>
        /// Each service is resolved from the IoC container on first use and reused after that.
        /// </summary>
        private ISearchResultsManager SearchResultsManager
        {
            get => _searchResultsManager ?? (_searchResultsManager = App.IoCContainer.Resolve<ISearchResultsManager>());
        }

        private ISearchWizard SearchWizard
        {
            get => _searchWizard ?? (_searchWizard = App.IoCContainer.Resolve<ISearchWizard>());
        }

        private ErrorFactoryHub ErrorsFactory
        {
            get => _errorsFactory ?? (_errorsFactory = App.IoCContainer.Resolve<ErrorFactoryHub>());
        }

        private IAltDatesCalendarAnalytics Analytics
        {
            get => _analytics ?? (_analytics = App.IoCContainer.Resolve<IAltDatesCalendarAnalytics>());
        }
        
        
        private bool _isLoading;

        /// <summary>
        /// The setter raises a change notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;

            set
            {
                _isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        public string LoaderText => Dormevel.Mobile.Core.Resources.AppStrings.AltDatesCalendar_LoadingAltItnyDataText;
        /// <summary>
        /// The value is its own name, used as a change token. Raising it tells the view to redraw
        /// the whole grid instead of sending one notification per property.
        /// </summary>
        public string AlternativeDatesDataProperty => nameof(AlternativeDatesDataProperty);
        public string HeaderTitle => Dormevel.Mobile.Core.Resources.AppStrings.FullResults_AlternativeDates_Title;
        public string DoneButtonTitle => Dormevel.Mobile.Core.Resources.AppStrings.DoneButton;
        /// <summary>
        /// Starts empty. InitWeeksIfNeeded replaces it only when the number of legs changes.
        /// </summary>
        public AlternativeDatesWeekRowViewModel[] Weeks { get; private set; }
        public bool ShowTripDuration { get; private set; }
        public string TripDurationText { get; private set; }

        public AlternativeDatesViewModel()
        {
            Weeks = Array.Empty<AlternativeDatesWeekRowViewModel>();
        }

        public override void ViewCreated()
        {
            base.ViewCreated();
            // Loading stays on until an event reports LoadingFinished or carries an error.
            IsLoading = true;
            // The subscription has to exist before the load started in ViewAppeared publishes
            // results, or HandleEvent will not receive them.
            EventHub.Subscribe<AlternativeDatesCalendarDataPrepared>(this);
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Passes null here. HandleDateSelection passes the edited _selectedDates when it
            // reloads after a new selection.
            SearchResultsManager.LoadAlternativeDaysCalendar(null);
            
            if (NavigationParameter != null)
            {
                Analytics.TrackCalendarOpen(NavigationParameter.AnalyticsSource, NavigationParameter.AnalyticsResultsType);
            }
        }

        public override void ViewDestroy()
        {
            // Unsubscribes before base teardown so no calendar events reach a destroyed screen.
            EventHub.Unsubscribe(this);
            base.ViewDestroy();
        }

        public void OnDoneButtonClick()
        {
            // Selections are kept only in _selectedDates until Done. Only this call hands them to
            // the manager, and leaving the screen by other means discards them.
            SearchResultsManager.SetAlternativeDate(_selectedDates);
            NavigateBack();
            
            if (NavigationParameter != null)
            {
                Analytics.TrackCalendarChange(NavigationParameter.AnalyticsSource, NavigationParameter.AnalyticsResultsType);
            }
        }

        /// <summary>
        /// Any exception from selection handling is logged and swallowed, so a tap cannot bring
        /// down the screen.
        /// </summary>
        public void OnDateSelected(AlternativeDateViewModel model)
        {
            try
            {
                HandleDateSelection(model);
            }
            catch (Exception e)
            {
                Logger.Error(nameof(OnDateSelected), e.Message, e);
            }
        }

        /// <summary>
        /// Can run several times for one load. Each partial result re-renders the grid, and
        /// IsLoading stays true until LoadingFinished. If the event carries an error, its data is
        /// ignored and the loader is cleared.
        /// </summary>
        public void HandleEvent(AlternativeDatesCalendarDataPrepared message)
        {
            if (IsAnyError(message.Error))
            {
                IsLoading = false;
                return;
            }

            TranslateResult(message.Data);
            IsLoading = !message.LoadingFinished;
        }

        /// <summary>
        /// Returns true for any non-null error, after reacting to it. An expired search publishes
        /// an update request and shows the expiry dialog. A NetworkException navigates back without
        /// a dialog. Any other error shows the generic dialog, with NavigateBack passed as its
        /// action.
        /// </summary>
        private bool IsAnyError(Exception error)
        {
            if (error == null)
            {
                return false;
            }

            if (error is DormevelSearchExpiredException)
            {
                // Builds a response with state CacheKeyExpired. The same instance goes both to
                // other listeners through RequestSearchResultUpdate and to the error dialog.
                var popViewModel = new AirItineraryResponseBase() { State = AirItineraryState.CacheKeyExpired };
                EventHub.Publish(new RequestSearchResultUpdate(popViewModel));
                ShowSearchExpiredError(popViewModel);
                return true;
            }

            if (error is NetworkException)
            {
                NavigateBack();
                return true;
            }

            ShowSomethingWentWrong(NavigateBack, error);
            return true;
        }

        private void ShowSearchExpiredError(AirItineraryResponseBase errorResponse)
        {
            var dialogViewModel = ErrorsFactory.GetDialogViewModel(new ErrorCreationParams
            {
                ProceedResultDTO = errorResponse,
                OfferType = OfferType.SearchResults
            });
            
            // The factory may return no dialog. In that case neither the state navigation pattern
            // nor the dialog is run.
            if (dialogViewModel != null)
            {
                _itnyStateNavigation = new SearchStateNavigation(NavigationParameter.InputFlow, errorResponse.State, SearchResultsManager.CurrentSearchResultsType, SearchWizard);
                _itnyStateNavigation.ExecutePattern();
                Navigator.NavigateTo(new DialogNavigationPoint(dialogViewModel));
            }
        }

        /// <summary>
        /// The week row that contains the tapped day also gives the index into DepartureDates.
        /// Contains relies on reference equality, because Equals is not overridden, so the model
        /// must be the same instance held in Days. Disabled days and taps on the already selected
        /// date change nothing.
        /// </summary>
        private void HandleDateSelection(AlternativeDateViewModel model)
        {
            if (IsDisabled(model))
            {
                return;
            }

            for (var i = 0; i < Weeks.Length; i++)
            {
                var week = Weeks[i];
                if (week.Days.Contains(model))
                {
                    if (_selectedDates.DepartureDates[i] == model.Date)
                    {
                        return;
                    }
                    
                    _selectedDates.DepartureDates[i] = model.Date;

                    // Round-trip and multi-leg trips request a new calendar for the edited dates
                    // and return at once; the resulting event restyles every row. One-way trips
                    // restyle only this row and refresh locally.
                    var isOneWay = _selectedDates.TripType == TripType.OneWay;
                    if (!isOneWay)
                    {
                        SearchResultsManager.LoadAlternativeDaysCalendar(_selectedDates);
                        return;
                    }

                    DefineSelectionKind(week.Days, _selectedDates.DepartureDates[i]);
                    SetupTripDuration(_selectedDates);
                    RaisePropertyChanged(() => AlternativeDatesDataProperty);
                }
            }
        }

        /// <summary>
        /// A null calendar or null SelectedDates leaves the current grid as it is. Row i of
        /// calendar.Weeks is written into Weeks[i], and Weeks is sized by DepartureDates, so the
        /// two counts must match.
        /// </summary>
        private void TranslateResult(AlternativeDatesCalendar calendar)
        {
            if (calendar == null || calendar.SelectedDates == null)
            {
                return;
            }

            _selectedDates = calendar.SelectedDates;
            InitWeeksIfNeeded();
            for (var i = 0; i < calendar.Weeks.Count; i++)
            {
                TranslateWeek(Weeks[i], calendar.Weeks[i]);
            }

            DefineSelectionKind();
            SetupTripDuration(_selectedDates);
            RaisePropertyChanged(() => AlternativeDatesDataProperty);
        }

        /// <summary>
        /// Rows are rebuilt only when the leg count changes, so titles and descriptions from the
        /// first result survive later results. For example, a round trip has two DepartureDates and
        /// gets Depart and Return rows. A one-way trip gets a single Depart row.
        /// </summary>
        private void InitWeeksIfNeeded()
        {
            if (Weeks.Length == _selectedDates.DepartureDates.Length)
            {
                return;
            }

            Weeks = new AlternativeDatesWeekRowViewModel[_selectedDates.DepartureDates.Length];
            for (var i = 0; i < Weeks.Length; i++)
            {
                Weeks[i] = new AlternativeDatesWeekRowViewModel();
            }
            
            if (_selectedDates.TripType == TripType.OneWay)
            {
                Weeks[0].Header.Title = Dormevel.Mobile.Core.Resources.AppStrings.AltDatesCalendar_DepartText;
                return;
            }
            
            if (_selectedDates.TripType == TripType.RoundTrip)
            {
                Weeks[0].Header.Title = Dormevel.Mobile.Core.Resources.AppStrings.AltDatesCalendar_DepartText;
                Weeks[1].Header.Title = Dormevel.Mobile.Core.Resources.AppStrings.AltDatesCalendar_ReturnText;
                return;
            }
            
            // For any other trip type, each row is titled with its leg's origin and destination
            // location ids, for example "AAA - BBB".
            for (var i = 0; i < Weeks.Length; i++)
            {
                Weeks[i].Header.Title = $"{SearchWizard.GetOrigin(i).GetLocationId()} - {SearchWizard.GetDestination(i).GetLocationId()}";
            }
        }

        private void TranslateWeek(AlternativeDatesWeekRowViewModel weekModel, List<AlternativeDateViewModel> calendarDates)
        {
            // The row takes the calendar's list by reference rather than copying it.
            weekModel.Days = calendarDates;
            
            // The description is computed once per row, from the first data it receives.
            if (string.IsNullOrEmpty(weekModel.Header.Description))
            {
                weekModel.Header.Description = GetWeekDescription(weekModel.Days);
            }
        }

        /// <summary>
        /// Formats the span from the first to the last day using current-culture month names. If
        /// both days are in one month, the result is that month and its year. A row running from
        /// late in one month into the next month of the same year gives "Jan - Feb" followed by the
        /// year. A row that crosses a year end gives "Dec &lt;year&gt; - Jan &lt;next year&gt;". An
        /// empty row gives an empty string.
        /// </summary>
        private string GetWeekDescription(List<AlternativeDateViewModel> days)
        {
            var first = days.FirstOrDefault();
            var last = days.LastOrDefault();
            
            if (first == null || last == null)
            {
                return string.Empty;
            }

            if (first.Date.Month == last.Date.Month)
            {
                return first.Date.ToString(MonthYearFormatting);
            }

            if (first.Date.Year == last.Date.Year)
            {
                return $"{first.Date.ToString(MonthFormatting)} - {last.Date.ToString(MonthFormatting)} {first.Date.ToString(YearFormatting)}";
            }

            return $"{first.Date.ToString(MonthYearFormatting)} - {last.Date.ToString(MonthYearFormatting)}";
        }

        /// <summary>
        /// Does nothing before the first data has arrived. After that, each row is marked against
        /// the selected date of its own leg.
        /// </summary>
        private void DefineSelectionKind()
        {
            if (Weeks.Length == 0 || _selectedDates == null)
            {
                return;
            }

            for (var i = 0; i < Weeks.Length; i++)
            {
                DefineSelectionKind(Weeks[i].Days, _selectedDates.DepartureDates[i]);
            }
        }

        /// <summary>
        /// Disabled takes priority over selection: a selected day with no positive price still
        /// shows as Disabled. The match is exact DateTime equality, so time components must agree.
        /// </summary>
        private void DefineSelectionKind(List<AlternativeDateViewModel> days, DateTime selected)
        {
            foreach (var model in days)
            {
                if (IsDisabled(model))
                {
                    model.SelectionKind = SelectionKind.Disabled;
                    continue;
                }

                model.SelectionKind = model.Date == selected
                    ? SelectionKind.SingleSelection
                    : SelectionKind.Normal;
            }
        }

        /// <summary>
        /// Only round trips show a duration, counted inclusively from the first to the last
        /// departure date after dropping the time of day. For example, leaving on the 10th and
        /// returning on the 14th is 4 days apart, plus 1, giving 5.
        /// </summary>
        private void SetupTripDuration(Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult.SearchDates selectedDates)
        {
            ShowTripDuration = selectedDates.TripType == TripType.RoundTrip;
            if (ShowTripDuration)
            {
                var tripLength = selectedDates.DepartureDates.Last().Date - selectedDates.DepartureDates.First().Date;
                // Same-day trips, and spans where the return date is earlier than the departure,
                // both come out as 1.
                var tripDuration = tripLength.TotalDays < 1 ? 1 : (int) tripLength.TotalDays + 1;
                TripDurationText = string.Format(
                    Dormevel.Mobile.Core.Resources.AppStrings.SearchWizard_DatesInputScreen_TripDurationText,
                    tripDuration,
                    tripDuration.GetPluralEnding(false));
            }
            else
            {
                TripDurationText = string.Empty;
            }
        }

        /// <summary>
        /// A day is unselectable when it has no price or a zero or negative amount.
        /// </summary>
        private bool IsDisabled(AlternativeDateViewModel model)
        {
            return model.Price == null || model.Price.AmountValue <= decimal.Zero;
        }
    }
}
