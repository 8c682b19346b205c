/*
 * Header row widget that binds either of two selection-bar models through two SetData overloads.
 * The round-trip overload shows and labels a change-direction button and stores the model so that
 * the button's tap reaches it. The other overload hides the button. The Register attribute gives
 * the class a fixed Java name, which layout XML can use to reference it.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg.Widgets
{
    [Register("com.dormevel.SearchResults.SelectRowMessage")]
    public class SelectRowMessage 
        : ConstraintLayout, IDataBinder<RoundTripSelectionBarViewModel>, IDataBinder<SelectionBarViewModel>
    {
        TextView _selectedLegHeaderTitle;
        TextView _selectedLegHeaderChangeButton;
        TextView _selectedLegSubTitle;
        RoundTripSelectionBarViewModel _viewModel;

        public SelectRowMessage(Context context) 
            : base(context, null)
        {
            Initialize();
        }
        
        public SelectRowMessage(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public SelectRowMessage(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        public void SetData(RoundTripSelectionBarViewModel viewModel)
        {
            // Only this overload stores a model for the click handler. The SelectionBarViewModel
            // overload leaves _viewModel as it was and hides the button instead.
            _viewModel = viewModel;
            _selectedLegHeaderTitle.Text = viewModel.SelectLegMessage;
            _selectedLegHeaderChangeButton.Visibility = viewModel.IsChangeDirectionButtonVisible.GetVisibilityOrGone();
            _selectedLegHeaderChangeButton.Text = viewModel.ChangeLegDirectionButtonText;
            _selectedLegSubTitle.Text = viewModel.SelectLegSubMessage;
            _selectedLegSubTitle.Visibility = viewModel.SubMessageVisible.GetVisibilityOrGone();
        }

        public void SetData(SelectionBarViewModel viewModel)
        {
            _selectedLegHeaderTitle.Text = viewModel.SelectLegMessage;
            // Gone removes the button from layout entirely, so it takes no space and cannot be
            // tapped.
            _selectedLegHeaderChangeButton.Visibility = ViewStates.Gone;
            _selectedLegSubTitle.Text = viewModel.SelectLegSubMessage;
            _selectedLegSubTitle.Visibility = viewModel.SubMessageVisible.GetVisibilityOrGone();
        }

        void Initialize()
        {
            View.Inflate(this.Context, Resource.Layout.wdgt_select_rt_row_message, this);
            _selectedLegHeaderTitle = FindViewById<TextView>(Resource.Id.txt_title_selected_leg);
            _selectedLegHeaderChangeButton = FindViewById<TextView>(Resource.Id.btn_change_selection_direction);
            _selectedLegSubTitle = FindViewById<TextView>(Resource.Id.txt_sub_title_selected_leg);
            // Events are wired once at construction, so rebinding through SetData never adds
            // duplicate handlers.
            SubscribeEvents();
        }

        void SubscribeEvents()
        {
            _selectedLegHeaderChangeButton.Click += OnChangeSelectionDirectionClick;
        }

        void OnChangeSelectionDirectionClick(object sender, EventArgs e)
        {
            // The null-conditional call means a tap before any round-trip model has been bound
            // does nothing.
            _viewModel?.OnChangeDirection();
        }
    }
}
