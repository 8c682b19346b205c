/*
 * Shows the search-results empty state. OnCreateView inflates the layout. OnViewCreated looks up
 * the image, title, subtitle and action views and subscribes to the action click. BindViewModel
 * then fills those views from a view model. BindViewModel reads the fields that OnViewCreated
 * sets, so it must be called after the view exists. A click goes through a stored callback to the
 * view model, and OnDestroyView drops both that callback and the click subscription.
 */
using System;
using Android.Views;
using Android.OS;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.EmptyState;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList
{
    [Android.Runtime.Register("com.dormevel.SearchResultsEmptyStateFragment")]
    public class EmptyStateFragment : BaseFragment
    {
        ImageView _extraImage;
        TextView _headerText;
        TextView _descText;
        TextView _actionText;

        /// <summary>
        /// Set by BindViewModel and cleared in OnDestroyView; while it is null, a click on the
        /// action text does nothing.
        /// </summary>
        Action _actionTextClickHandler;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.FragmentSearchResultsEmptyState, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            RegisterElements();
            _actionText.Click += OnActionTextClick;

        }

        public override void OnDestroyView()
        {
            _actionTextClickHandler = null;
            _actionText.Click -= OnActionTextClick;
            base.OnDestroyView();
        }

        public void BindViewModel(SearchResultsEmptyStateViewModel viewModel)
        {
            // Maintenance gets its own picture; every other screen type falls back to the warning
            // picture.
            _extraImage.SetImageResource(viewModel.ScreenType == EmptyStateType.Maintenance ? Resource.Drawable.ic_maintenance_view : Resource.Drawable.ic_flightsWarningView);
            _headerText.Text = viewModel.ScreenTitle;
            _descText.Text = viewModel.ScreenDetails;
            _actionText.Text = viewModel.ActionButtonText;
            _actionTextClickHandler = () => viewModel.OnActionButtonClick();
        }

        void RegisterElements()
        {
            _extraImage = View.FindViewById<ImageView>(Resource.Id.searchResultsEmptyImg);
            _headerText = View.FindViewById<TextView>(Resource.Id.searchResultsEmptyTxtTitle);
            _descText = View.FindViewById<TextView>(Resource.Id.searchResultsEmptyTxtSubtitle);
            _actionText = View.FindViewById<TextView>(Resource.Id.searchResultsEmptyBtnTryAgain);
        }

        void OnActionTextClick(object sender, EventArgs e)
        {
            _actionTextClickHandler?.Invoke();
        }
    }
}
