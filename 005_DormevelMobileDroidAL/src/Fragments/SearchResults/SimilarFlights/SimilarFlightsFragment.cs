/*
 * Fragments that show a list of alternative flights or baggage options under a toolbar with a back
 * arrow. BaseSimilarFlightsFragment drives the lifecycle: OnCreate asks the subclass for its
 * adapter, and OnViewCreated finds the views, wires the toolbar and RecyclerView, and only then
 * calls InitData on the view model. Each later change of the view model's Results is pushed to the
 * adapter on the UI thread. The concrete fragments here differ only in their view model types and
 * the adapter they return.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.SimilarFlights;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.SimilarFlights
{
    public class SimilarFlightsFragment : BaseSimilarFlightsFragment<SimilarFlightsViewModel, SearchResultSimilarFlightsParameters, IItineraryViewModel>
    {
        public static SimilarFlightsFragment NewInstance()
        {
            return new SimilarFlightsFragment();
        }

        protected override BaseSearchResultsAdapter GetAdapter()
        {
            return new SimilarFlightsAdapter(ViewModel, Logger);
        }
    }

    public class BaggageOptionsFragment : BaseSimilarFlightsFragment
        <BaggageOptionsScreenViewModel, SearchResultsBaggageOptionsNavigationParameter, PerLegItineraryViewModel>
    {
        public static BaggageOptionsFragment NewInstance()
        {
            return new BaggageOptionsFragment();
        }

        protected override BaseSearchResultsAdapter GetAdapter()
        {
            return new BaggageOptionsAdapter(ViewModel, Logger);
        }
    }

    public abstract class BaseSimilarFlightsFragment
        <TViewModel, TNavParam, TResultVM> 
        : BaseFragment<TViewModel>
          where TViewModel : BaseSimilarFlightsViewModel<TNavParam, TResultVM> 
          where TNavParam : SearchResultsNavigationParameter
          where TResultVM : class, IItineraryViewModel
    {
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private Android.Widget.TextView _txtTitle;
        private AndroidX.RecyclerView.Widget.RecyclerView _recyclerResults;

        private BaseSearchResultsAdapter _adapter;

        protected abstract BaseSearchResultsAdapter GetAdapter();

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Needed so the fragment receives options-menu calls, including the Home item handled
            // in OnOptionsItemSelected.
            HasOptionsMenu = true;
            // The adapter is created here, before any view exists, and the same instance is reused
            // by SetupView and by every refresh.
            _adapter = GetAdapter();
        }

        public override Android.Views.View OnCreateView(
            Android.Views.LayoutInflater inflater, 
            Android.Views.ViewGroup container, 
            Android.OS.Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_similar_flight, container, false);
        }

        public override void OnViewCreated(Android.Views.View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Views are looked up before SetupView uses them. InitData runs last, so any Results
            // change it raises reaches an adapter already attached to the RecyclerView.
            RegisterElements();
            SetupView();

            ViewModel.InitData();
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            var id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                // The toolbar's up arrow behaves like the system back button.
                Activity.OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override ViewOffsetInfo[] GetViewOffsetsInfo()
        {
            // Only the top toolbar gets an inset offset: a margin for the first offset type and
            // none for the second.
            return new[]{
                new ViewOffsetInfo(Resource.Id.toolbar_top,
                                   Utils.InsetAppliers.InsetApplier.OffsetType.Margin,
                                   Utils.InsetAppliers.InsetApplier.OffsetType.None),
            };
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            // Only Results changes trigger a refresh; the call is posted to the UI thread and
            // skipped when the fragment has no Activity.
            if (propertyName == nameof(ViewModel.Results))
            {
                Activity?.RunOnUiThread(RefreshRecycler);
            }
        }

        private void RegisterElements()
        {
            _toolbar = View.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar_top);
            _txtTitle = View.FindViewById<Android.Widget.TextView>(Resource.Id.txt_title);
            _recyclerResults = View.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.recycler_view);
        }

        private void SetupView()
        {
            // The toolbar becomes the action bar only when the host is an AppCompatActivity. Its
            // built-in title is hidden, and the title TextView shows HeaderTitle instead, read
            // once here.
            if (Activity is AndroidX.AppCompat.App.AppCompatActivity activity)
            {
                activity.SetSupportActionBar(_toolbar);
                activity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                activity.SupportActionBar.SetDisplayShowHomeEnabled(true);
                activity.SupportActionBar.SetDisplayShowTitleEnabled(false);
            }

            _txtTitle.Text = ViewModel.HeaderTitle;

            _recyclerResults.SetLayoutManager
                (new AndroidX.RecyclerView.Widget.LinearLayoutManager(Activity));
            _recyclerResults.SetAdapter(_adapter);
        }

        private void RefreshRecycler()
        {
            _adapter.UpdateData(ViewModel.Results);
        }
    }
}
