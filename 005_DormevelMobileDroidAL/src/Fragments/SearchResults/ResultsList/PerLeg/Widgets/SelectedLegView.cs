/*
 * Shows a selected-leg block made of a header, a change button, one inflated search-result leg row
 * and a total price. SetData copies the leg's texts and flags into the row's view holder. When the
 * model is disabled, it greys the block and stops taps. Taps on the row and on the change button
 * are forwarded to the stored model. The grey text colour and the desaturating filter are built on
 * the first disabled bind and reused after that.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Top.Defaults.Drawabletoolbox;
using Color = Android.Graphics.Color;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg.Widgets
{
    public class SelectedLegView : ConstraintLayout, IDataBinder<SelectedLegBlockViewModel>
    {
        SelectedLegBlockViewModel _viewModel;
        TextView _selectedLegHeaderTitle;
        TextView _selectedLegHeaderChangeButton;
        FrameLayout _legContainer;
        SearchResultsLegsItemViewHolder _legItemViewHolder;
        View _legView;
        TextView _selectedLegTotalPrice;
        bool _readyToDecolorize;
        Color _greyTextColor;
        ColorMatrixColorFilter _imageColorFilter;

        public SelectedLegView(Context context) 
            : base(context, null)
        {
            Initialize();
        }
        
        public SelectedLegView(Context context, IAttributeSet attrs) 
            : base(context, attrs)
        {
            Initialize();
        }

        public SelectedLegView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }
        
        public void SetData(SelectedLegBlockViewModel viewModel)
        {
            _viewModel = viewModel;
            // A null model leaves the widget as it is. A model with IsVisible false hides the
            // widget and returns before any text is written.
            if (viewModel == null) return;

            this.Visibility = viewModel.IsVisible.GetVisibilityOrGone();
            if (!viewModel.IsVisible) return;
            _selectedLegHeaderTitle.Text = viewModel.SelectedLegMessage;
            _selectedLegHeaderChangeButton.Text = viewModel.ChangeSelectedLegButtonText;

            var leg = viewModel.Leg;
            _legItemViewHolder.DepartureCode.Text = leg.DepartureLocationId;
            _legItemViewHolder.ArrivalCode.Text = leg.ArrivalLocationId;
            _legItemViewHolder.DepartureTime.Text = leg.DepartureTimeFormattedText;
            _legItemViewHolder.DepartureAmPm.Text = leg.DepartureTimePeriod;
            _legItemViewHolder.ArrivalTime.Text = leg.ArrivalTimeFormattedText;
            _legItemViewHolder.ArrivalAmPm.Text = leg.ArrivalTimePeriod;
            _legItemViewHolder.ArrivalNextDay.Text = leg.NextDayFormattedText;
            _legItemViewHolder.StopsCount.Text = leg.NumberOfStopsFormattedText;
            _legItemViewHolder.FlightDuration.Text = leg.TravelDurationHoursFormattedText;
            _legItemViewHolder.ImgAirportChange.Visibility = leg.HasAirportChange.GetVisibilityOrGone();
            _legItemViewHolder.ImgOvernight.Visibility = leg.HasOvernightRequired.GetVisibilityOrGone();
            _legItemViewHolder.ImgTightConnection.Visibility = leg.HasTightConnection.GetVisibilityOrGone();

            // Airline display and stop indicators are handled by LegItemUtils helpers, which write
            // into the same view holder.
            LegItemUtils.ToggleAirlineImageWithText(_legItemViewHolder, viewModel.Leg);
            LegItemUtils.SetStops(_legItemViewHolder, leg.NumberOfStops);
            _selectedLegTotalPrice.Text = viewModel.SelectedLegTotalPriceText;

            // Enabled controls both focusability and clickability, so a disabled block ignores
            // taps and keyboard focus as well as looking grey.
            var enabled = viewModel.Enabled;
            _legView.Focusable = enabled;
            _legView.Clickable = enabled;
            _selectedLegHeaderChangeButton.Focusable = enabled;
            _selectedLegHeaderChangeButton.Clickable = enabled;
            if (!enabled)
            {
                // In the disabled styling, the row's text and images turn grey, its background
                // becomes a flat tinted shape with 5 dp corners, the touch ripple is removed, and
                // the change button loses its background and turns grey.
                InitDecolorization();
                _legItemViewHolder.DecolorizeWith(_greyTextColor, _imageColorFilter);
                _legContainer.Background = new DrawableBuilder()
                    .Rounded()
                    .CornerRadius(Context.ConvertDpToPx(5))
                    .SolidColor(0x1978909C)
                    .Build();
                // Clearing Foreground removes the ripple set in SetupLegViewClickableState, so the
                // disabled row gives no touch feedback.
                _legView.Foreground = null;
                _selectedLegHeaderChangeButton.SetTextColor(_greyTextColor);
                _selectedLegHeaderChangeButton.Background = null;
            }
        }

        void Initialize()
        {
            View.Inflate(this.Context, Resource.Layout.wdgt_selected_leg_container, this);
            _selectedLegHeaderTitle = FindViewById<TextView>(Resource.Id.txt_title_selected_leg);
            _selectedLegHeaderChangeButton = FindViewById<TextView>(Resource.Id.btn_change_selected_leg);
            _selectedLegTotalPrice = FindViewById<TextView>(Resource.Id.TotalPriceText);
            InitLegView();
            SubscribeEvents();
        }

        void InitDecolorization()
        {
            // _readyToDecolorize makes the colour parsing and matrix setup run only once per
            // widget, however many disabled binds follow.
            if (_readyToDecolorize) return;
            _greyTextColor = Color.ParseColor(GlobalConstants.Color.DarkGrayText);
            
            var saturation = new ColorMatrix();
            // A saturation of 0 makes the colour matrix output greyscale, so any image drawn
            // through this filter loses its colour.
            saturation.SetSaturation(0);
            _imageColorFilter = new ColorMatrixColorFilter(saturation);

            _readyToDecolorize = true;
        }

        void InitLegView()
        {
            _legContainer = FindViewById<FrameLayout>(Resource.Id.legFrameView);
            // Passing false for attachToRoot applies the container's layout params without adding
            // the view. The view is added explicitly after its clickable state is configured.
            _legView = LayoutInflater.From(Context).Inflate(Resource.Layout.itm_rt_searchresults_leg, _legContainer, false);

            SetupLegViewClickableState();

            _legContainer.AddView(_legView);
            // The holder is built once here, and every SetData writes through it instead of
            // looking up views again.
            _legItemViewHolder = new SearchResultsLegsItemViewHolder(_legView, null);
        }

        void SubscribeEvents()
        {
            _selectedLegHeaderChangeButton.Click += OnChangeSelectedLeg;
            // Both handlers are attached once at construction and call the stored model with
            // null-conditional calls, so taps before the first bind do nothing.
            _legView.Click += OnLegClick;
        }

        void OnLegClick(object sender, EventArgs e)
        {
            _viewModel?.OnLegClick();
        }

        void OnChangeSelectedLeg(object sender, EventArgs e)
        {
            _viewModel?.OnChangeClick();
        }

        void SetupLegViewClickableState()
        {
            _legView.Focusable = true;
            _legView.Clickable = true;
            // View.Foreground is only available from API 23, so older devices get no ripple. The
            // drawable is resolved from the theme's SelectableItemBackground so the feedback
            // matches the theme.
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                var outValue = new TypedValue();
                Context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, outValue,
                    true);
                _legView.Foreground = ContextCompat.GetDrawable(Context, outValue.ResourceId);
            }
        }
    }
}
