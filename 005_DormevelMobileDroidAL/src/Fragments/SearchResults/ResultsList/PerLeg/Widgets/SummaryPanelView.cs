/*
 * Renders the summary panel for the selected search legs from a SummaryPanelViewModel: a
 * description, price and total price, plus one SummaryPanelSelectedLegView per selected leg. Each
 * constructor inflates the same layout and caches the child views. SetData rebuilds the leg rows
 * from scratch on every call. SetViewState separately animates the leg container in or out.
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
using DK.Ostebaronen.Droid.ViewPagerIndicator;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using String = Java.Lang.String;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg.Widgets
{
    public class SummaryPanelView : ConstraintLayout, IDataBinder<SummaryPanelViewModel>
    {
        /// <summary>
        /// Holds the last model passed to SetData, including null.
        /// </summary>
        private SummaryPanelViewModel _viewModel;
        private LinearLayout _containerSelectedLegs;
        private TextView _txtSelectedDescription;
        private TextView _txtPrice;
        private TextView _txtTotalPrice;

        public SummaryPanelView(Context context)
            : base(context)
        {
            RegisterElements();
        }

        public SummaryPanelView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            RegisterElements();
        }

        public SummaryPanelView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            RegisterElements();
        }

        public void SetViewState(bool visible)
        {
            // Over 200 ms the container fades and slides; for example, hiding a 120 px tall
            // container moves it to -120 and alpha 0.
            _containerSelectedLegs.Animate()
                .SetDuration(200)
                .Alpha(visible ? 1 : 0)
                .TranslationY(visible ? 0 : -_containerSelectedLegs.Height)
                .WithStartAction(new Java.Lang.Runnable(() =>
                {
                    // Forced visible at the start so a show animation is seen even if the
                    // container was Gone.
                    _containerSelectedLegs.Visibility = ViewStates.Visible;
                }))
                .WithEndAction(new Java.Lang.Runnable(() =>
                {
                    // After the animation a hidden container becomes Gone, so it no longer takes
                    // layout space.
                    _containerSelectedLegs.Visibility = visible.GetVisibilityOrGone();
                }))
                .Start();
        }

        public void SetData(SummaryPanelViewModel viewModel)
        {
            _viewModel = viewModel;

            // A null model leaves the panel's views unchanged.
            if (_viewModel == null)
                return;
            
            Visibility = viewModel.IsVisible.GetVisibilityOrGone();

            // An invisible model hides the whole panel and skips text and leg updates.
            if (!_viewModel.IsVisible)
                return;

            _txtSelectedDescription.Text = _viewModel.SelectedDescription;
            _txtPrice.Text = _viewModel.Price;
            _txtTotalPrice.Text = _viewModel.TotalPrice;

            // The total price row is hidden whenever the model gives it no text.
            _txtTotalPrice.Visibility = (!string.IsNullOrEmpty(_txtTotalPrice.Text)).GetVisibilityOrGone();
            
            // Old rows are removed first so repeated calls do not pile up legs; an empty array
            // leaves the container empty.
            _containerSelectedLegs.RemoveAllViews();
            for (int i = 0; i < _viewModel.SelectedLegViewModels.Length; i++)
            {
                SelectedLegViewModel selectedLegViewModel = _viewModel.SelectedLegViewModels[i];
                
                var selectedLegView = new SummaryPanelSelectedLegView(Context);
                // Each row is added to the container before it is bound.
                _containerSelectedLegs.AddView(selectedLegView);
                
                selectedLegView.SetData(selectedLegViewModel);
            }
        }

        private void RegisterElements()
        {
            // Inflating into this panel attaches the layout as its children, which lets the
            // FindViewById calls below resolve on the panel itself.
            Inflate(Context, Resource.Layout.widget_summary_panel, this);

            _containerSelectedLegs = FindViewById<LinearLayout>(Resource.Id.containerSelectedLegs);
            _txtSelectedDescription = FindViewById<TextView>(Resource.Id.txtSelectedDescription);
            _txtTotalPrice = FindViewById<TextView>(Resource.Id.txtTotalPrice);
            _txtPrice = FindViewById<TextView>(Resource.Id.txtPrice);
        }
    }
}
