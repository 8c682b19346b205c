/*
 * Draws one calendar day cell: weekday, day number and price, styled by the view model's
 * SelectionKind, with clicks forwarded to a caller-supplied handler. Every constructor inflates
 * the same layout and wires the root click through Initialize. SetData stores the click handler
 * and the row-edge flags, then delegates to UpdateViewState. UpdateViewState can also be called on
 * its own to rebind the labels and restyle the cell without touching the handler or the flags.
 * Colors are looked up from resources on each access. Drawables are created on first use and then
 * cached per view instance.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates;
using Dormevel.Mobile.Droid.AL.Utils;
using static Android.Views.ViewGroup;
using Color = Android.Graphics.Color;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.AlternativeDates
{
    public class AlternativeDayView : ConstraintLayout
    {
        private AlternativeDateViewModel _viewModel;
        private bool _isLeftEdge;
        private bool _isRightEdge;
        private Action<AlternativeDateViewModel> _itemClickHandler;

        private ConstraintLayout _viewRoot;
        private TextView _weekDayLabel;
        private TextView _dateLabel;
        private TextView _priceLabel;
        private View _rangeSelection;
        private View _daySelection;
        private Guideline _leftGuideline;
        private Guideline _rightGuideline;

        /// <summary>
        /// Recomputed on every read, unlike the cached drawables below.
        /// </summary>
        private Color BlackColor => ColorUtils.GetColorFromResources(Context, Resource.Color.black);
        private Color WhiteColor => ColorUtils.GetColorFromResources(Context, Resource.Color.white_default);
        private Color GrayTextColor => ColorUtils.GetColorFromResources(Context, Resource.Color.textGrayColor);

        private ColorDrawable _whiteColorDrawable;
        /// <summary>
        /// Created on first use and reused. StylizeAsNormal and StylizeAsDisabled share this one
        /// drawable instance.
        /// </summary>
        private ColorDrawable WhiteColorDrawable => _whiteColorDrawable ?? (_whiteColorDrawable = new ColorDrawable(WhiteColor));

        private ColorDrawable _blueColorDrawable;
        private ColorDrawable BlueColorDrawable => _blueColorDrawable ?? (_blueColorDrawable = new ColorDrawable(ColorUtils.GetColorFromResources(Context, Resource.Color.selectedBackgroundColor)));

        private Drawable _firstSelectedDayDrawable;
        /// <summary>
        /// Each selection drawable is loaded through ContextCompat on first access and kept for the
        /// lifetime of this view.
        /// </summary>
        private Drawable FirstSelectedDayDrawable => _firstSelectedDayDrawable ?? (_firstSelectedDayDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_first_day_selection));

        private Drawable _lastSelectedDayDrawable;
        private Drawable LastSelectedDayDrawable => _lastSelectedDayDrawable ?? (_lastSelectedDayDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_last_day_selection));

        private Drawable _singleSelectedDayDrawable;
        private Drawable SingleSelectedDayDrawable => _singleSelectedDayDrawable ?? (_singleSelectedDayDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_single_day_selection));

        private Drawable _leftEdgeSelectionDrawable;
        private Drawable LeftEdgeSelectionDrawable => _leftEdgeSelectionDrawable ?? (_leftEdgeSelectionDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_left_edge_selection));

        private Drawable _rightEdgeSelectionDrawable;
        private Drawable RightEdgeSelectionDrawable => _rightEdgeSelectionDrawable ?? (_rightEdgeSelectionDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_right_edge_selection));


        /// <summary>
        /// Write-only. It sets the width on the inner root's layout params and reassigns them so
        /// the change takes effect at the next layout pass.
        /// </summary>
        public int CustomWidth
        {
            set
            {
                var l = _viewRoot.LayoutParameters;
                l.Width = value;
                _viewRoot.LayoutParameters = l;
            }
        }

        public AlternativeDayView(Context context) : base (context, null) { Initialize(); }
        public AlternativeDayView(Context context, IAttributeSet attrs) : base(context, attrs) { Initialize(); }
        public AlternativeDayView(Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) { Initialize(); }

        /// <summary>
        /// Order matters here. The handler and edge flags must be set before UpdateViewState so the
        /// cell is complete once styling runs.
        /// </summary>
        public void SetData(AlternativeDateViewModel viewModel, int calendarRowCapacity, int dayNumber, Action<AlternativeDateViewModel> itemClickHandler)
        {
            _itemClickHandler = itemClickHandler;

            InitEdgeState(calendarRowCapacity, dayNumber);

            UpdateViewState(viewModel);
        }

        /// <summary>
        /// Stores viewModel before BindProperties because BindProperties and later clicks read
        /// _viewModel.
        /// </summary>
        public void UpdateViewState(AlternativeDateViewModel viewModel)
        {
            _viewModel = viewModel;

            BindProperties();

            // Any selection kind other than SingleSelection or Disabled is drawn as a normal day.
            if (viewModel.SelectionKind == SelectionKind.SingleSelection)
                StylizeAsSingleSelection();
            else if (viewModel.SelectionKind == SelectionKind.Disabled)
                StylizeAsDisabled();
            else
                StylizeAsNormal();
        }

        /// <summary>
        /// Inflates view_alternative_day into this layout and caches its children. The click
        /// listener goes on the inner root, so taps anywhere in the cell reach OnItemClick.
        /// </summary>
        void Initialize()
        {
            Android.Views.View.Inflate(Context, Resource.Layout.view_alternative_day, this);

            _viewRoot = FindViewById<ConstraintLayout>(Resource.Id.root);
            _weekDayLabel = FindViewById<TextView>(Resource.Id.labelDayOfTheWeek);
            _dateLabel = FindViewById<TextView>(Resource.Id.labelDate);
            _priceLabel = FindViewById<TextView>(Resource.Id.labelPriceValue);
            _leftGuideline = FindViewById<Guideline>(Resource.Id.leftGuideline);
            _rightGuideline = FindViewById<Guideline>(Resource.Id.rightGuideline);
            _rangeSelection = FindViewById<View>(Resource.Id.rangeSelection);
            _daySelection = FindViewById<View>(Resource.Id.daySelection);

            _viewRoot.Click += OnItemClick;
        }

        /// <summary>
        /// Days 1 and 7 are always edges. With a row capacity of 5, day 6 is also a left edge and
        /// day 5 is also a right edge. Example: capacity 7 and day 5 gives neither flag, while
        /// capacity 5 and day 5 sets _isRightEdge.
        /// </summary>
        private void InitEdgeState(int calendarRowCapacity, int dayIndex)
        {
            _isLeftEdge = dayIndex == 1 || (calendarRowCapacity == 5 && dayIndex == 6);
            _isRightEdge = dayIndex == 7 || (calendarRowCapacity == 5 && dayIndex == 5);
        }

        private void BindProperties()
        {
            _weekDayLabel.Text = _viewModel.DayOfWeekShort;
            _dateLabel.Text = _viewModel.DayNumber;
            // PriceTextColor must be a string Color.ParseColor accepts. Any other value makes
            // ParseColor throw while binding.
            _priceLabel.SetTextColor(Color.ParseColor(_viewModel.PriceTextColor));
            _priceLabel.Text = _viewModel.PriceFormatted;
        }

        private void OnItemClick(object sender, System.EventArgs e)
        {
            // Does nothing when no handler was supplied through SetData. Otherwise it passes the
            // currently bound view model, not the one given at SetData time.
            _itemClickHandler?.Invoke(_viewModel);
        }

        private void StylizeAsNormal()
        {
            _rangeSelection.Background = WhiteColorDrawable;
            _daySelection.Visibility = ViewStates.Gone;
            _dateLabel.SetTextColor(BlackColor);
            _priceLabel.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Shows the single-day selection marker. Setting the marker's width equal to its height
        /// keeps it square. The date turns white to stand out on the marker.
        /// </summary>
        private void StylizeAsSingleSelection()
        {
            _daySelection.Visibility = ViewStates.Visible;
            _daySelection.Background = SingleSelectedDayDrawable;
            _priceLabel.Visibility = ViewStates.Visible;

            var l = _daySelection.LayoutParameters;
            l.Width = l.Height;
            _daySelection.LayoutParameters = l;

            _dateLabel.SetTextColor(WhiteColor);
        }

        /// <summary>
        /// Hides the price entirely and greys the date, unlike StylizeAsNormal, which keeps the
        /// price visible.
        /// </summary>
        private void StylizeAsDisabled()
        {
            _rangeSelection.Background = WhiteColorDrawable;
            _daySelection.Visibility = ViewStates.Gone;
            _dateLabel.SetTextColor(GrayTextColor);
            _priceLabel.Visibility = ViewStates.Gone;
        }
    }
}
