/*
 * Compact summary-panel entry for a selected leg that shows its route title and date and forwards
 * taps on the whole widget to the bound model. When the model is disabled, the texts turn grey and
 * the arrow icon is desaturated.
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
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg.Widgets
{
    public class SummaryPanelSelectedLegView : ConstraintLayout, IDataBinder<SelectedLegViewModel>
    {
        SelectedLegViewModel _viewModel;
        TextView _txtDirection;
        TextView _txtDate;

        public SummaryPanelSelectedLegView(Context context) : base(context)
        {
            RegisterElements();
        }

        public SummaryPanelSelectedLegView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            RegisterElements();
        }

        public SummaryPanelSelectedLegView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            RegisterElements();
        }

        public void SetData(SelectedLegViewModel viewModel)
        {
            _viewModel = viewModel;
            // A null model keeps the old texts, and taps then do nothing because the click handler
            // uses a null-conditional call.
            if (_viewModel == null) return;

            _txtDirection.Text = _viewModel.RouteTitle;
            _txtDate.Text = _viewModel.Date;

            // An enabled model leaves the current colours as they are, and only this branch
            // changes them.
            if (!_viewModel.Enabled)
            {
                var grey = Color.ParseColor(GlobalConstants.Color.GrayText);
                var saturation = new ColorMatrix();
                // A saturation of 0 makes the filter greyscale, so the arrow loses its colour
                // rather than being tinted a single grey.
                saturation.SetSaturation(0);
                var imageColorFilter = new ColorMatrixColorFilter(saturation);
                FindViewById<ImageView>(Resource.Id.ImgArrow).SetColorFilter(imageColorFilter);
                _txtDirection.SetTextColor(grey);
                _txtDate.SetTextColor(grey);
            }
        }

        void RegisterElements()
        {
            View.Inflate(this.Context, Resource.Layout.wdgt_summary_panel_selected_leg_view, this);

            _txtDirection = FindViewById<TextView>(Resource.Id.TxtHeaderDirection);
            _txtDate = FindViewById<TextView>(Resource.Id.TxtHeaderDate);

            // The handler is attached to this view itself, so a tap anywhere on the entry reaches
            // the model's OnClick.
            this.Click += SummaryPanelSelectedLegView_Click;
        }

        void SummaryPanelSelectedLegView_Click(object sender, EventArgs e)
        {
            _viewModel?.OnClick();
        }
    }
}
