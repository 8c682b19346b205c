/*
 * Button-like widget that inflates its layout, binds a view model's colours and text, and forwards
 * taps on its inner container to that model. The click handler calls the model stored by SetData,
 * so a model is expected to be bound before the first tap.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg.Widgets
{
    public class AlternativeDatesSelector : ConstraintLayout, IDataBinder<ChangeAlternativeDatesButtonViewModel>
    {
        ChangeAlternativeDatesButtonViewModel _viewModel;
        ConstraintLayout _widgetContainer;
        ImageView _calendarImg;
        ImageView _arrowImg;
        TextView _textHeader;

        public AlternativeDatesSelector(Context context) 
            : base(context, null)
        {
            Initialize();
        }
        
        public AlternativeDatesSelector(Context context, IAttributeSet attrs) 
            : base(context, attrs)
        {
            Initialize();
        }

        public AlternativeDatesSelector(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        public void SetData(ChangeAlternativeDatesButtonViewModel viewModel)
        {
            _viewModel = viewModel;

            // Mutate gives this widget its own drawable state, so recolouring does not change
            // other views that share the same background resource. If the background is not a
            // GradientDrawable, the colour step is skipped.
            var wrapppedDrawable = _widgetContainer.Background.Mutate() as GradientDrawable;
            if (wrapppedDrawable != null)
            {
                // Color.ParseColor throws on strings it cannot parse, so both colour strings must
                // be in a form Android accepts, such as #RRGGBB.
                wrapppedDrawable.SetColor(Color.ParseColor(_viewModel.BackgroundColor));
                wrapppedDrawable.InvalidateSelf();
            }
            var textColor = Color.ParseColor(_viewModel.ForegroundColor);
            //set header text
            _textHeader.Text = _viewModel.LeftText;
            _textHeader.SetTextColor(textColor);
            // The same foreground colour tints the text and both icons, so they stay matched.
            _calendarImg.SetColorFilter(textColor);
            _arrowImg.SetColorFilter(textColor);
        }

        void Initialize()
        {
            // Inflating with this view as root attaches the layout's children here, which is what
            // lets the FindViewById calls below find them.
            View.Inflate(this.Context, Resource.Layout.wdgt_alternative_dates_selector, this);
            _widgetContainer = FindViewById<ConstraintLayout>(Resource.Id.container);
            _textHeader = FindViewById<TextView>(Resource.Id.txt_button_text);
            _calendarImg = FindViewById<ImageView>(Resource.Id.ImgCalendar);
            _arrowImg = FindViewById<ImageView>(Resource.Id.ImgArrowPanel);
            _widgetContainer.Click += OnWidgetClick;
        }

        void OnWidgetClick(object sender, EventArgs e)
        {
            _viewModel.OnClick();
        }
    }
}
