/*
 * Fragment for the time filter screen that adds a segmented control above the list. The control is
 * created and subscribed when the view is created and unsubscribed when the view is destroyed. A
 * checked segment is turned into its child index and passed to the view model's OnSegmentSelected.
 * Each refresh runs on the UI thread: it hides the control when there are fewer than two segment
 * titles or rebuilds its segments otherwise, then gives the adapter the group sections and rows.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using System.Linq;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Times
{
    public class TimesFilterFragment : BaseRecyclerFilterFragment<TimesFilterScreenViewModel, TimeFilterRowViewModel,
        Core.BL.Data.Models.Search.Filters.Models.TimeFilterModel, SingleFilterNavParam>
    {
        private TimesFilterAdapter _adapter;

        private SegmentedControl _segmentedControl;

        public static TimesFilterFragment NewInstance() => new TimesFilterFragment();

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            InitView();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            UnregisterEvents();
        }

        protected override void RefreshList()
        {
            Activity?.RunOnUiThread(() =>
            {
                // The titles are copied to an array once, so the length check and SetSegments use
                // the same snapshot.
                var segmentTitles = ViewModel.SegmentTitles.ToArray();

                if (segmentTitles.Length < 2)
                    _segmentedControl.Visibility = ViewStates.Gone;
                else
                {
                    // The handler is detached while SetSegments marks the current index, so any
                    // CheckedChange raised during that step does not call back into the view
                    // model.
                    _segmentedControl.CheckedChange -= OnSegmentSelected;
                    _segmentedControl.SetSegments(segmentTitles, ViewModel.CurrentSegmentIndex);
                    _segmentedControl.CheckedChange += OnSegmentSelected;
                }

                _adapter.SetSectionHeaders(ViewModel.GroupSections);
                _adapter.SetData(ViewModel.Filters);
                _adapter.ApplyNewDataSet();
            });
        }

        protected override RecyclerView.Adapter CreateAdapter()
        {
            _adapter = new TimesFilterAdapter(Logger);
            _adapter.OnItemClick = OnItemClick;

            return _adapter;
        }

        private void InitView()
        {
            InitSegmentedControl();

            RegisterEvents();
        }

        private void InitSegmentedControl()
        {
            _segmentedControl = new SegmentedControl(Context);

            // Margins are 21 dp at the sides and 17 dp above and below, converted to pixels for
            // the device density.
            int horizontalPadding = Context.ConvertDpToPx(21);
            int verticalPadding = Context.ConvertDpToPx(17);

            var segmentedControlParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            {
                MarginStart = horizontalPadding,
                MarginEnd = horizontalPadding,
                TopMargin = verticalPadding,
                BottomMargin = verticalPadding,
            };

            _segmentedControl.LayoutParameters = segmentedControlParams;

            // _headerContentView comes from the base fragment, and the control is added there
            // rather than to the list.
            _headerContentView.AddView(_segmentedControl);
        }

        private void UnregisterEvents()
        {
            _segmentedControl.CheckedChange -= OnSegmentSelected;
        }

        private void RegisterEvents()
        {
            _segmentedControl.CheckedChange += OnSegmentSelected;
        }

        private void OnSegmentSelected(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            // e.CheckedId is a view id, not a position, so the button's child index is used as the
            // segment number; for example, the third button gives 2. IndexOfChild returns -1 for a
            // view that is not a direct child.
            var radioButton = _segmentedControl.FindViewById(e.CheckedId);

            int index = _segmentedControl.IndexOfChild(radioButton);

            ViewModel.OnSegmentSelected(index);
        }
    }
}
