/*
 * Runs the trip-dates step of a search wizard: the user picks a one-way day or a round-trip range
 * on a MaterialCalendarView, and booked dates and other legs' dates are drawn next to the current
 * choice. OnViewCreated initialises the view model, finds the views, wires the click and switch
 * handlers and configures the calendar with its decorators. OnResume then binds view-model text
 * and restores the selection. Calendar callbacks check each day against the selectable bounds and
 * store the choice in Date1/Date2. They push it to the view model through ProcessDates, then
 * refresh the cached decorators and redraw them. Date1/Date2, BookedDate1/BookedDate2 and the
 * lazily built decorators are the shared state every handler reads and writes.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Services.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.SearchWizard.Calendar;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Droid.AL.ViewModels;
using Dormevel.Mobile.Droid.Utils;
using Dormevel.Mobile.Droid.Utils.Calendar;
using MaterialCalendarLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchWizard
{

    /// <summary>
    /// The fragment is its own calendar listener for single days and ranges, and its own back-press
    /// handler, so the calendar and the host call straight back into the methods below.
    /// </summary>
    public class TripDatesInputFragment
        : BaseFragment<DroidTripDatesInputViewModel>,
            IOnDateSelectedListener,
            IOnRangeSelectedListener,
            IOnBackPressedHandler
    {
        /// <summary>
        /// Tag passed to Logger.Error when restoring the selection in PreselectDates fails.
        /// </summary>
        private const string Caller = nameof(TripDatesInputFragment);
        // The calendar's SHOW_OUT_OF_RANGE flag; the binding names only the static ShowOutOfRange(int) test.
        private const int ShowOutOfRange = 2;

        // Views
        private ImageView _backIcon;
        private Button _continueButton;
        private ImageView _tripIcon;
        private TextView _fromCode;
        private TextView _toCode;
        private TextView _fromCity;
        private TextView _toCity;
        private TextView _departureDate;
        private TextView _returnDate;
        private TextView _bookedDepartureDate;
        private TextView _bookedReturnDate;
        /// <summary>
        /// Set by SegmentedControlChanged (true on a switch to round trip, false on a switch to one
        /// way) and cleared in OnResume. OnRangeSelected reads it so that a one-day range arriving
        /// right after a manual switch leaves the return day empty instead of copying the departure
        /// day.
        /// </summary>
        private bool _justSwitchedToRoundTripManually;

        private RadioGroup _roundTripSwitcher;
        private Button _roundTripBtn;
        private Button _oneWayBtn;
        private View _viewHeaderBottom;

        private Switch _flexibleDaysSwitch;
        private TextView _flexibleDaysLabel;

        private MaterialCalendarView _calendar;

        // Fonts
        private Typeface _defaultDateTypeface;
        private Typeface _notSelectedDateTypeface;

        /// <summary>
        /// Nullable so that DefaultBlueColor can tell "not parsed yet" from a parsed colour and
        /// parse the constant only once.
        /// </summary>
        private Color? _defaultBlueColor;

        private Typeface DefaultDateTypeface =>
            _defaultDateTypeface ?? (_defaultDateTypeface = Typeface.Create(Typeface.SansSerif, TypefaceStyle.Bold));

        private Typeface NotSelectedDateTypeface =>
            _notSelectedDateTypeface ?? (_notSelectedDateTypeface = Typeface.Create(Typeface.SansSerif, TypefaceStyle.Normal));

        private Color DefaultBlueColor =>
            _defaultBlueColor ?? (_defaultBlueColor = Color.ParseColor(Core.GlobalConstants.Color.Blue))
                .Value;


        // Shared
        private CalendarDay _minDateToSelect;
        private CalendarDay _maxDateToSelect;
        /// <summary>
        /// Current departure and return picks as calendar days; null means not chosen. They are not
        /// kept in order: a return tapped before the departure stays in Date2, and
        /// UpdateNormalDecorators swaps them only for drawing.
        /// </summary>
        private CalendarDay Date1;
        private CalendarDay Date2;
        /// <summary>
        /// Dates of the existing booking, loaded in PreselectDates. SetRoundTripDay uses them as
        /// the fixed leg, and the booked decorators draw them.
        /// </summary>
        private CalendarDay BookedDate1 { get; set; }
        private CalendarDay BookedDate2 { get; set; }

        // Decorators
        private EnabledRangeDayDecorator _enabledRangeDayDecorator;
        private SelectedDateBackgroundDecorator _selectedDateBackgroundDecorator;
        private FlexDaysDecorator _flexDecorator;
        private SelectedRangeDecorator _selectedRangeDecorator;

        private const float _selectionDayRadiusDpi = 20;
        private float? _selectionDayRadius;
        private SelectedDayDecorationParams _selectedDayDecorationParams;
        private RangeFirstSelectedDayDecorator _firstRangeDayDecorator;
        private RangeLastSelectedDayDecorator _lastRangeDayDecorator;
        private SelectedRangeDecorator _selectedBookedRangeDecorator;
        private SelectedDayDecorationParams _bookedDayDecorationParams;
        private RangeFirstSelectedDayDecorator _firstBookedRangeDayDecorator;
        private RangeLastSelectedDayDecorator _lastBookedRangeDayDecorator;
        private OtherDatesDecorator _otherDatesDecorator;

        /// <summary>
        /// Each decorator property builds its instance on first read and returns that same instance
        /// afterwards, so the object added to the calendar in SetupCalendarView is the one later
        /// updated through SetSelectedRange. All of them need Activity, so they must not be read
        /// before the fragment is attached.
        /// </summary>
        private EnabledRangeDayDecorator EnabledRangeDayDecorator =>
            _enabledRangeDayDecorator ?? (_enabledRangeDayDecorator = new EnabledRangeDayDecorator(Activity, new Color(181, 181, 181)));

        private SelectedDateBackgroundDecorator SelectedDateBackgroundDecorator =>
            _selectedDateBackgroundDecorator ?? (_selectedDateBackgroundDecorator = new SelectedDateBackgroundDecorator(Color.White));

        private FlexDaysDecorator FlexDecorator =>
            _flexDecorator ?? (_flexDecorator = new FlexDaysDecorator(Activity, 3, Resource.Color.yellow));

        private SelectedRangeDecorator SelectedRangeDecorator =>
            _selectedRangeDecorator ?? (_selectedRangeDecorator = new SelectedRangeDecorator(Activity, Resource.Color.blue));

        /// <summary>
        /// Converts the 20 dp circle radius to pixels with the Android baseline of 160 dpi and
        /// caches it. For example, a 480 dpi screen gives 20 × 480 / 160 = 60 px.
        /// </summary>
        private float? SelectionDayRadius
        {
            get
            {
                var v = _selectionDayRadius ?? 
                    (_selectionDayRadius = _selectionDayRadiusDpi *
                                   ((int)Activity.Resources.DisplayMetrics.DensityDpi / 160f));
                return v;
            }
        }

        /// <summary>
        /// Shared by the first-day and last-day decorators of the current selection, so both ends
        /// use the same colours and radius.
        /// </summary>
        private SelectedDayDecorationParams SelectedDayDecorationParams =>
            _selectedDayDecorationParams ?? (_selectedDayDecorationParams =
                new SelectedDayDecorationParams
                {
                    TextColor = Resource.Color.white,
                    CircleBackgroundColor = Resource.Color.blue,
                    SelectorCircleRadius = SelectionDayRadius.Value,
                    RangeLineColor = Resource.Color.blue
                });

        private RangeFirstSelectedDayDecorator FirstRangeDayDecorator =>
            _firstRangeDayDecorator ?? (_firstRangeDayDecorator =
                new RangeFirstSelectedDayDecorator(Activity, SelectedDayDecorationParams));

        private RangeLastSelectedDayDecorator LastRangeDayDecorator =>
            _lastRangeDayDecorator ?? (_lastRangeDayDecorator =
                new RangeLastSelectedDayDecorator(Activity, SelectedDayDecorationParams));

        private SelectedRangeDecorator SelectedBookedRangeDecorator =>
            _selectedBookedRangeDecorator ?? (_selectedBookedRangeDecorator =
                new SelectedRangeDecorator(Activity, Resource.Color.yellow));

        /// <summary>
        /// The booked-range counterpart of SelectedDayDecorationParams, with its own text, circle
        /// and line colours but the same radius.
        /// </summary>
        private SelectedDayDecorationParams BookedDayDecorationParams =>
            _bookedDayDecorationParams ?? (_bookedDayDecorationParams =
                new SelectedDayDecorationParams
                {
                    TextColor = Resource.Color.bdr_gray,
                    CircleBackgroundColor = Resource.Color.nextlight_gray_one,
                    SelectorCircleRadius = SelectionDayRadius.Value,
                    RangeLineColor = Resource.Color.yellow
                });

        private RangeFirstSelectedDayDecorator FirstBookedRangeDayDecorator =>
            _firstBookedRangeDayDecorator ?? (_firstBookedRangeDayDecorator =
                new RangeFirstSelectedDayDecorator(Activity, BookedDayDecorationParams));

        private RangeLastSelectedDayDecorator LastBookedRangeDayDecorator =>
            _lastBookedRangeDayDecorator ?? (_lastBookedRangeDayDecorator =
                new RangeLastSelectedDayDecorator(Activity, BookedDayDecorationParams));

        /// <summary>
        /// ConfigureOtherDates reads ViewModel.OtherLegsDates only when this decorator is first
        /// built. Later changes to those dates do not reach the cached instance.
        /// </summary>
        private OtherDatesDecorator OtherDatesDecorator =>
            _otherDatesDecorator ??
                (_otherDatesDecorator =
                    new OtherDatesDecorator(
                        Activity,
                        Resource.Color.blue,
                        SelectionDayRadius.Value,
                        ConfigureOtherDates(ViewModel.OtherLegsDates)));

        // Animations
        private RoundTripArrowsAnimator _arrowsAnimator;
        /// <summary>
        /// One animator is reused for every trip-type change of the trip icon.
        /// </summary>
        private RoundTripArrowsAnimator ArrowsAnimator => _arrowsAnimator ?? (_arrowsAnimator = new RoundTripArrowsAnimator());

        /// <summary>
        /// Takes no arguments; all screen data comes from the view model.
        /// </summary>
        public static TripDatesInputFragment NewInstance()
        {
            TripDatesInputFragment fragment = new TripDatesInputFragment();

            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            return inflater.Inflate(Resource.Layout.trip_dates_input_fragment_layout, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Init runs before InitView because SetupCalendarView reads the minimum, maximum and
            // display dates from the view model.
            ViewModel.Init();
            InitView();
        }

        /// <summary>
        /// Rebinds all view-model state on every resume. PreselectDates must run before the final
        /// UpdateDecorators so the decorators get the restored Date1/Date2 and booked days, and
        /// InvalidateDecorators makes the calendar redraw with them.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            // Events are already registered here, so a change to the switch's checked state runs
            // FlexibleDatesSwitchChanged. That handler rebinds the title dates and adds or removes
            // the flex decorator.
            _flexibleDaysSwitch.Checked = ViewModel.IsFlexibleDates;
            _justSwitchedToRoundTripManually = false;
            BindRoundTripSwitcherToView();
            BindTextFromViewModelToView();
            RefreshRoundTripArrows();
            BindTitleDatesToView();
            PreselectDates();
            _flexibleDaysLabel.Text = ViewModel.FlexibleDatesText;
            UpdateDecorators();

            _calendar.InvalidateDecorators();
        }

        /// <summary>
        /// Detaches the handlers attached in RegisterEvents, so the view's buttons no longer hold
        /// references back to this fragment.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            UnregisterEvents();
        }

        /// <summary>
        /// Always reports the press as handled, so the host does not apply its default back
        /// behaviour; navigation is left to the view model.
        /// </summary>
        public bool OnBackPressed()
        {
            ViewModel?.NavigateBack();
            return true;
        }

        /// <summary>
        /// The header and the continue container are the views that take window-inset margins; each
        /// gets a margin for one of the two offsets and none for the other.
        /// </summary>
        protected override ViewOffsetInfo[] GetViewOffsetsInfo() => new[]
        {
            new ViewOffsetInfo(Resource.Id.view_header, InsetApplier.OffsetType.Margin, InsetApplier.OffsetType.None),
            new ViewOffsetInfo(Resource.Id.view_continue, InsetApplier.OffsetType.None, InsetApplier.OffsetType.Margin)
        };

        /// <summary>
        /// RegisterElements must run first, because every later step uses the view fields it fills.
        /// The booked date labels get strike-through text so they read as the dates being replaced.
        /// </summary>
        private void InitView()
        {
            RegisterElements();
            RegisterEvents();
            SetupCalendarView();
            SetupContinueButtonContainer();
            _bookedDepartureDate.PaintFlags |= PaintFlags.StrikeThruText;
            _bookedReturnDate.PaintFlags |= PaintFlags.StrikeThruText;
        }

        /// <summary>
        /// Every lookup expects the ID in trip_dates_input_fragment_layout; a missing ID leaves the
        /// field null and fails on first use.
        /// </summary>
        private void RegisterElements()
        {
            _backIcon = View.FindViewById<ImageView>(Resource.Id.btn_back);
            _continueButton = View.FindViewById<Button>(Resource.Id.btn_continue);
            _tripIcon = View.FindViewById<ImageView>(Resource.Id.trip_icon);

            _fromCode = View.FindViewById<TextView>(Resource.Id.from_code);
            _toCode = View.FindViewById<TextView>(Resource.Id.to_code);
            _fromCity = View.FindViewById<TextView>(Resource.Id.from_city);
            _toCity = View.FindViewById<TextView>(Resource.Id.to_city);
            _departureDate = View.FindViewById<TextView>(Resource.Id.departure_date);
            _returnDate = View.FindViewById<TextView>(Resource.Id.return_date);
            _bookedDepartureDate = View.FindViewById<TextView>(Resource.Id.booked_departure_date);
            _bookedReturnDate = View.FindViewById<TextView>(Resource.Id.booked_return_date);

            _roundTripSwitcher = View.FindViewById<RadioGroup>(Resource.Id.segment_control_container);
            _roundTripBtn = View.FindViewById<Button>(Resource.Id.btn_round_trip);
            _oneWayBtn = View.FindViewById<Button>(Resource.Id.btn_one_way);
            _viewHeaderBottom = View.FindViewById(Resource.Id.view_header_bottom);

            _flexibleDaysSwitch = View.FindViewById<Switch>(Resource.Id.switch_flexible_dates);
            _flexibleDaysLabel = View.FindViewById<TextView>(Resource.Id.tv_flexible_label);

            _calendar = View.FindViewById<MaterialCalendarView>(Resource.Id.cv_trip_dates);
        }

        private void RegisterEvents()
        {
            _roundTripBtn.Click += RoundTripClick;
            _oneWayBtn.Click += OneWayClick;
            _continueButton.Click += ContinueButtonClicked;
            _flexibleDaysSwitch.CheckedChange += FlexibleDatesSwitchChanged;
            _backIcon.Click += BackButtonClicked;
        }

        private void UnregisterEvents()
        {
            _roundTripBtn.Click -= RoundTripClick;
            _oneWayBtn.Click -= OneWayClick;
            _continueButton.Click -= ContinueButtonClicked;
            _flexibleDaysSwitch.CheckedChange -= FlexibleDatesSwitchChanged;
            _backIcon.Click -= BackButtonClicked;
        }

        /// <summary>
        /// Sets the selection mode, look, listeners, date bounds and permanent decorators once per
        /// created view. Per-selection state is applied later through UpdateDecorators.
        /// </summary>
        private void SetupCalendarView()
        {
            ApplyRoundTripModeToCalendarView();

            _calendar.SetWeekDayLabels(CalendarUtils.GetWeekdayTitleLabels(Activity));
            // Uses the library flag value defined in the constant above, so days outside the
            // allowed range are still drawn.
            _calendar.ShowOtherDates = ShowOutOfRange;
            _calendar.HorizontalFadingEdgeEnabled = false;
            _calendar.VerticalFadingEdgeEnabled = false;
            _calendar.SetHeaderTextAppearance(Resource.Style.TextAppearance_CustomCalendarDialog_HeaderTextAppearance);
            _calendar.SetWeekDayTextAppearance(Resource.Style.TextAppearance_CustomCalendarDialog_WeekDayTextAppearance);
            _calendar.SetDateTextAppearance(Resource.Style.TextAppearance_CustomCalendarDialog_DateTextAppearance);
            _calendar.SetOnDateChangedListener(this);
            _calendar.SetOnRangeSelectedListener(this);
            // Transparent drawables for both arrow masks make the month navigation arrows
            // invisible.
            _calendar.LeftArrowMask = new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent);
            _calendar.RightArrowMask = new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent);

            // The calendar may show days from MinDisplayCalendarDate, while only MinCalendarDate
            // to MaxCalendarDate can be selected. Taps outside that window are undone in
            // UnselectDayIfInvalid.
            var passMinDisplayDate = CalendarUtils.GetJavaDate(ViewModel.MinDisplayCalendarDate.Date);
            var passMindDate = CalendarUtils.GetJavaDate(ViewModel.MinCalendarDate.Date);
            var passMaxDate = CalendarUtils.GetJavaDate(ViewModel.MaxCalendarDate.Date);
            _minDateToSelect = CalendarDay.From(passMindDate);
            _maxDateToSelect = CalendarDay.From(passMaxDate);

            // Weeks start on Monday. The display minimum and the selectable maximum bound the
            // scrollable months.
            _calendar.CurrentState()
                    .Edit()
                    .SetFirstDayOfWeek(global::Java.Util.Calendar.Monday)
                    .SetMinimumDate(passMinDisplayDate)
                    .SetMaximumDate(passMaxDate)
                    .Commit();

            // Decorators are added in this order: background, enabled range, other legs' dates,
            // the booked range with its ends, then the current range with its ends.
            _calendar.AddDecorator(SelectedDateBackgroundDecorator);
            EnabledRangeDayDecorator.AllowDecoration = true;
            EnabledRangeDayDecorator.SetSelectedRange(_minDateToSelect, _maxDateToSelect);
            _calendar.AddDecorator(EnabledRangeDayDecorator);

            _calendar.AddDecorator(OtherDatesDecorator);

            _calendar.AddDecorator(SelectedBookedRangeDecorator);
            _calendar.AddDecorator(FirstBookedRangeDayDecorator);
            _calendar.AddDecorator(LastBookedRangeDayDecorator);

            _calendar.AddDecorator(SelectedRangeDecorator);

            _calendar.AddDecorator(FirstRangeDayDecorator);
            _calendar.AddDecorator(LastRangeDayDecorator);

            // The flex decorator only receives its bounds here. It is added to the calendar in
            // ApplyFlexOptionToCalendarView when flexible dates are switched on.
            FlexDecorator.SetAvailableRange(passMindDate, passMaxDate);
        }

        /// <summary>
        /// Restores the selection from the view model and optionally scrolls the calendar to it.
        /// </summary>
        private void PreselectDates()
        {
            // Get first dates from selecteds properties
            var initialDepartureDate = ViewModel.DepartureDate.Date;
            var initialReturnDate = ViewModel.ReturnDate.Date;
            var bookedDepartureDate = ViewModel.BookedDepartureDate.Date;
            var bookedReturnDate = ViewModel.BookedReturnDate.Date;

            try
            {
                // Only a leg that cannot be changed is loaded from the view model; a changeable
                // leg keeps whatever Date1/Date2 already hold. default(DateTime) stands for "no
                // date" and becomes null.
                if (!ViewModel.DepartureChangeable)
                    Date1 = initialDepartureDate == default(DateTime) ? null : CalendarDay.From(CalendarUtils.GetCalendar(initialDepartureDate));
                if (!ViewModel.ReturnChangeable)
                    Date2 = initialReturnDate == default(DateTime) ? null : CalendarDay.From(CalendarUtils.GetCalendar(initialReturnDate));

                BookedDate1 = bookedDepartureDate == default(DateTime) ? null : CalendarDay.From(CalendarUtils.GetCalendar(bookedDepartureDate));
                BookedDate2 = bookedReturnDate == default(DateTime) ? null : CalendarDay.From(CalendarUtils.GetCalendar(bookedReturnDate));

                // Decorators are updated before the early return, so fixed and booked days are
                // drawn even when no scrolling is wanted.
                UpdateDecorators();

                // Needed to scroll to preselected dates only
                if (!ViewModel.ShouldScrollToDate)
                    return;

                var preselectedDates = ViewModel.PreselectedDates;

                // With several preselected dates only the first and last are used, e.g. three
                // dates 10, 11, 12 select the range 10–12. The listener methods are called
                // directly so Date1/Date2 and the view model go through the same path as a tap.
                if (preselectedDates != null && preselectedDates.Any())
                {
                    var firstDateSelected = preselectedDates.First();
                    var calendarFirstDay = CalendarDay.From(CalendarUtils.GetCalendar(firstDateSelected.Date));

                    if (preselectedDates.Length > 1)
                    {
                        var lastDateSelected = preselectedDates.Last();
                        var calendarLastDay = CalendarDay.From(CalendarUtils.GetCalendar(lastDateSelected.Date));

                        _calendar.SelectRange(calendarFirstDay, calendarLastDay);
                        // Scrolls to the month of the range's last day without smooth scrolling.
                        _calendar.SetCurrentDate(calendarLastDay, false);

                        OnRangeSelected(_calendar, new List<CalendarDay> { calendarFirstDay, calendarLastDay } );
                    }
                    else
                    {
                        _calendar.SetDateSelected(calendarFirstDay, true);
                        _calendar.SetCurrentDate(calendarFirstDay, false);
                        OnDateSelected(_calendar, calendarFirstDay, true);
                    }

                    ProcessDatesWithAnalytics();
                }
                else
                {
                    // With no preselected dates the calendar just scrolls to
                    // ViewModel.ScrollToDate and selects nothing.
                    var scrollToDay = CalendarDay.From(CalendarUtils.GetCalendar(ViewModel.ScrollToDate.Date));
                    _calendar.SetCurrentDate(scrollToDay, false);
                }
            }
            catch (Exception e)
            {
                Logger.Error(Caller, e.Message, e);
            }
        }

        /// <summary>
        /// Acts only when the trip type actually changes, so tapping the already active button does
        /// nothing.
        /// </summary>
        private void RoundTripClick(object sender, EventArgs e)
        {
            if (ViewModel.TripType != TripType.RoundTrip)
                SegmentedControlChanged(true);
        }

        private void OneWayClick(object sender, EventArgs e)
        {
            if (ViewModel.TripType == TripType.RoundTrip)
                SegmentedControlChanged(false);
        }

        /// <summary>
        /// previousDepartureDate is read before TripType changes. With no departure yet
        /// (DateTime.MinValue) only the title texts are rebound; otherwise the dates are pushed to
        /// the view model again for the new trip type. Then the icon, the selection mode and the
        /// calendar selection follow the new type, and the choice is tracked.
        /// </summary>
        private void SegmentedControlChanged(bool roundTrip)
        {
            var previousDepartureDate = ViewModel.DepartureDate;
            ViewModel.TripType = roundTrip ? TripType.RoundTrip : TripType.OneWay;
            _justSwitchedToRoundTripManually = roundTrip;

            if (previousDepartureDate == DateTime.MinValue)
                BindTitleDatesToView();
            else
                ProcessDatesWithAnalytics();

            RefreshRoundTripArrows();
            ApplyRoundTripModeToCalendarView();
            ResetCalendarSelection();

            ViewModel.TrackTripTypeSelected();
        }

        // Fired when a single day has been selected
        public void OnDateSelected(MaterialCalendarView view, CalendarDay day, bool selected)
        {
            if (UnselectDayIfInvalid(day))
                return;

            // Round-trip days can arrive here when one leg is fixed, because
            // ApplyRoundTripModeToCalendarView then keeps the calendar in single mode.
            if (ViewModel.TripType == TripType.RoundTrip)
            {
                SetRoundTripDay(day);
            }
            else
            {
                SetSingleDay(day);
            }

            ProcessDatesWithAnalytics();
            UpdateDecorators();
            _calendar.InvalidateDecorators();
        }

        // Fired when a range has been selected
        public void OnRangeSelected(MaterialCalendarView view, IList<CalendarDay> days)
        {
            // Uses |= instead of || so every day in the list is checked and each invalid one is
            // unselected, not just the first.
            bool invalid = false;

            foreach (var selectedDay in days)
            {
                invalid |= UnselectDayIfInvalid(selectedDay);
            }

            if (invalid)
                return;

            // Date1 and Date2 are the list's first and last days, e.g. 5, 6, 7 gives 5 and 7. A
            // one-day list in round trip gives a same-day round trip unless the user has just
            // switched modes, in which case the return stays empty.
            Date1 = days.First();
            if (days.Count > 1)
                Date2 = days.Last();
            else
            {
                // If the user just switched to round trip manually, the selected Date2 is not the Date1.
                if (ViewModel.TripType == TripType.RoundTrip && !_justSwitchedToRoundTripManually)
                    Date2 = Date1;
                else
                    Date2 = null;
            }

            ProcessDatesWithAnalytics();
            UpdateDecorators();
            _calendar.InvalidateDecorators();
        }

        /// <summary>
        /// With the departure fixed, the tapped day is the return and the booked departure is kept;
        /// with the return fixed, the reverse. With both changeable, taps fill Date1 then Date2,
        /// and a third tap starts over with that day as the only pick.
        /// </summary>
        private void SetRoundTripDay(CalendarDay day)
        {
            if (!ViewModel.DepartureChangeable)
            {
                Date2 = day;
                Date1 = BookedDate1;
            }
            else if (!ViewModel.ReturnChangeable)
            {
                Date1 = day;
                Date2 = BookedDate2;
            }
            else if (Date2 != null)
                SetSingleDay(day);
            else if (Date1 == null)
                Date1 = day;
            else
                Date2 = day;
        }

        private void SetSingleDay(CalendarDay day)
        {
            Date1 = day;
            Date2 = null;
        }

        /// <summary>
        /// The bounds are inclusive, because IsBefore and IsAfter are strict comparisons. Returns
        /// true after clearing the calendar's selection of a day outside the bounds, so callers
        /// stop handling it.
        /// </summary>
        private bool UnselectDayIfInvalid(CalendarDay day)
        {
            if (day.IsBefore(_minDateToSelect) || day.IsAfter(_maxDateToSelect))
            {
                _calendar.SetDateSelected(day, false);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The sender is pattern-matched, so the handler does nothing unless the event comes from a
        /// Switch.
        /// </summary>
        private void FlexibleDatesSwitchChanged(object sender, EventArgs e)
        {
            if (sender is Switch flexibleDatesSwitch)
            {
                ViewModel.IsFlexibleDates = flexibleDatesSwitch.Checked;

                BindTitleDatesToView();
                ApplyFlexOptionToCalendarView();

                ViewModel.TrackFlexibleDatesSelected();
            }
        }

        private void BackButtonClicked(object sender, EventArgs e)
        {
            ViewModel.NavigateBack();
        }

        private void ContinueButtonClicked(object sender, EventArgs e)
        {
            ViewModel.ValidateAndContinue();
        }

        /// <summary>
        /// Null picks are sent to the view model as DateTime.MinValue. SetDates must run first,
        /// because the button, title and flex-switch bindings after it read values derived from the
        /// new dates.
        /// </summary>
        private void ProcessDates()
        {
            DateTime date1 = Date1 == null ? DateTime.MinValue : CalendarUtils.GetDotNetDate(Date1.Date);
            DateTime date2 = Date2 == null ? DateTime.MinValue : CalendarUtils.GetDotNetDate(Date2.Date);
            ViewModel.SetDates(date1, date2);
            SetupContinueButtonContainer();
            SetupTripDuration();
            BindTitleDatesToView();
            SetupFlexibleDatesSwitcher();
        }

        /// <summary>
        /// Used for every date change except the ones with no analytics; ProcessDates alone does
        /// not track.
        /// </summary>
        private void ProcessDatesWithAnalytics()
        {
            ProcessDates();
            ViewModel.TrackDates();
        }

        private void UpdateDecorators()
        {
            UpdateNormalDecorators();
            UpdateBookedDecorators();
        }

        /// <summary>
        /// Copies the picks into local variables and swaps them if they are out of order, so the
        /// decorators always get an ascending range while Date1/Date2 stay as picked. For example,
        /// Date1 on the 20th and Date2 on the 12th decorate 12–20.
        /// </summary>
        private void UpdateNormalDecorators()
        {
            var date1 = Date1;
            var date2 = Date2;
            if (date1 != null && date2 != null && date1.IsAfter(date2))
            {
                var dateBk = date1;
                date1 = date2;
                date2 = dateBk;
            }

            FirstRangeDayDecorator.SetSelectedRange(date1, date2);
            LastRangeDayDecorator.SetSelectedRange(date1, date2);
            SelectedRangeDecorator.SetSelectedRange(date1, date2);
            FlexDecorator.SetSelectedRange(date1, date2);

            var displayDates = ViewModel.DisplayNormalDates;
            FirstRangeDayDecorator.AllowDecoration = displayDates;
            LastRangeDayDecorator.AllowDecoration = displayDates;
            // Start and end circles are drawn in both trip types, but the line between them only
            // in round trip.
            SelectedRangeDecorator.AllowDecoration = CanDecorateRange(displayDates);
            FlexDecorator.AllowDecoration = displayDates;
        }

        private void UpdateBookedDecorators()
        {
            FirstBookedRangeDayDecorator.SetSelectedRange(BookedDate1, BookedDate2);
            LastBookedRangeDayDecorator.SetSelectedRange(BookedDate1, BookedDate2);
            SelectedBookedRangeDecorator.SetSelectedRange(BookedDate1, BookedDate2);

            var displayDates = ViewModel.DisplayBookedDates;
            FirstBookedRangeDayDecorator.AllowDecoration = displayDates;
            LastBookedRangeDayDecorator.AllowDecoration = displayDates;
            SelectedBookedRangeDecorator.AllowDecoration = CanDecorateRange(displayDates);
        }

        private bool CanDecorateRange(bool displayDates)
            => displayDates && ViewModel.TripType == TripType.RoundTrip;

        /// <summary>
        /// Does nothing without a departure day. Otherwise the calendar's selection is reduced to
        /// Date1 alone by selecting the one-day range Date1–Date1, and Date1 is then marked
        /// selected again. Date2 itself is not cleared here.
        /// </summary>
        private void ResetCalendarSelection()
        {
            if (Date1 == null)
                return;

            if (ViewModel.TripType == TripType.RoundTrip)
                _calendar.SetDateSelected(Date1, true);

            _calendar.SelectRange(Date1, Date1);
            _calendar.SetDateSelected(Date1, true);
        }

        /// <summary>
        /// Range mode is used only when both legs may change; otherwise single taps go through
        /// OnDateSelected and SetRoundTripDay.
        /// </summary>
        private void ApplyRoundTripModeToCalendarView()
        {
            var isRoundTripMode = ViewModel.TripType == TripType.RoundTrip && ViewModel.DepartureChangeable && ViewModel.ReturnChangeable;
            _calendar.SelectionMode = isRoundTripMode ? MaterialCalendarView.SelectionModeRange : MaterialCalendarView.SelectionModeSingle;
        }

        /// <summary>
        /// When flexible dates are turned on, the ranges are refreshed before the flex decorator is
        /// added, so it draws around the current picks; when turned off, the decorator is removed.
        /// </summary>
        private void ApplyFlexOptionToCalendarView()
        {
            if (ViewModel.IsFlexibleDates)
            {
                UpdateDecorators();
                _calendar.InvalidateDecorators();
                _calendar.AddDecorator(FlexDecorator);
            }
            else
                _calendar.RemoveDecorator(FlexDecorator);
        }

        private void BindTextFromViewModelToView()
        {
            _fromCode.Text = ViewModel.OriginLocationId;
            _toCode.Text = ViewModel.DestinationLocationId;
            _fromCity.Text = ViewModel.OriginCity;
            _toCity.Text = ViewModel.DestinationCity;
            _continueButton.Text = ViewModel.ContinueButtonText;
            _flexibleDaysLabel.Text = ViewModel.FlexibleDatesText;
        }

        // Round trip image
        private void RefreshRoundTripArrows()
            => ArrowsAnimator.ChangeImageTo(_tripIcon, ViewModel.TripType == TripType.RoundTrip ? Resource.Drawable.switch_round_trip_right : Resource.Drawable.switch_round_trip_left);

        /// <summary>
        /// In flexible mode, FlexibleDatesPartText is coloured blue inside each date text, which
        /// needs the Spannable buffer type. An empty date uses the normal weight and a chosen one
        /// bold. A date text aligns to the start while its booked label is visible and is centred
        /// otherwise.
        /// </summary>
        private void BindTitleDatesToView()
        {
            if (ViewModel.IsFlexibleDates)
            {
                _departureDate.SetText(ViewModel.DepratureDateText.ColorText(ViewModel.FlexibleDatesPartText, DefaultBlueColor), Android.Widget.TextView.BufferType.Spannable);
                _returnDate.SetText(ViewModel.ReturnDateText.ColorText(ViewModel.FlexibleDatesPartText, DefaultBlueColor), Android.Widget.TextView.BufferType.Spannable);
            }
            else
            {
                _departureDate.Text = ViewModel.DepratureDateText;
                _returnDate.Text = ViewModel.ReturnDateText;
            }

            _departureDate.Typeface = ViewModel.DepratureIsEmptyDate ? NotSelectedDateTypeface : DefaultDateTypeface;
            _returnDate.Typeface = ViewModel.ReturnIsEmptyDate ? NotSelectedDateTypeface : DefaultDateTypeface;

            SetBookedDateLabel(_bookedDepartureDate, ViewModel.BookedDepartureDateLabelVisible, ViewModel.BookedDepartureDateText);
            SetBookedDateLabel(_bookedReturnDate, ViewModel.BookedReturnDateLabelVisible, ViewModel.BookedReturnDateText);

            _departureDate.Gravity = ViewModel.BookedDepartureDateLabelVisible 
                ? GravityFlags.Start 
                : GravityFlags.CenterHorizontal;
            _returnDate.Gravity = ViewModel.BookedReturnDateLabelVisible 
                ? GravityFlags.Start 
                : GravityFlags.CenterHorizontal;
        }

        /// <summary>
        /// The label and the switch are shown or hidden together according to
        /// ShowFlexibleDatesControl.
        /// </summary>
        private void SetupFlexibleDatesSwitcher()
        {
            var viewState = ViewModel.ShowFlexibleDatesControl.GetVisibilityOrGone();
            _flexibleDaysLabel.Visibility = viewState;
            _flexibleDaysSwitch.Visibility = viewState;
        }

        private static void SetBookedDateLabel(TextView label, bool visible, string text)
        {
            label.Visibility = visible.GetVisibilityOrGone();
            label.Text = text;
        }

        /// <summary>
        /// The view under the header follows the switcher's visibility. The radio button checked
        /// matches the current trip type.
        /// </summary>
        private void BindRoundTripSwitcherToView()
        {
            _roundTripSwitcher.Visibility = ViewModel.ShowTripTypeSwitcher.GetVisibilityOrGone();
            _viewHeaderBottom.Visibility = _roundTripSwitcher.Visibility;
            _roundTripSwitcher.Check(ViewModel.TripType == TripType.RoundTrip ? Resource.Id.btn_round_trip : Resource.Id.btn_one_way);
        }

        private void SetupContinueButtonContainer()
        {
            _continueButton.Enabled = ViewModel.ShowContinueButton;
        }

        /// <summary>
        /// The continue button shows the trip duration when the view model provides one, and its
        /// normal caption otherwise.
        /// </summary>
        private void SetupTripDuration()
        {
            if (ViewModel.ShowTripDuration)
                _continueButton.Text = ViewModel.TripDurationText;
            else
                _continueButton.Text = ViewModel.ContinueButtonText;
        }

        /// <summary>
        /// A null array gives null. Otherwise each date's day part becomes a CalendarDay for
        /// OtherDatesDecorator.
        /// </summary>
        private CalendarDay[] ConfigureOtherDates(DateTime[] otherLegsDates)
            => otherLegsDates?.Select(d => CalendarDay.From(CalendarUtils.GetJavaDate(d.Date))).ToArray();
    }
}
