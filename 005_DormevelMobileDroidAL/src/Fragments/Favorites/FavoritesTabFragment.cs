/*
 * Hosts the favorites tab, which holds a non-swipeable view pager with the favorites and
 * my-searches pages, a tab strip bound to it and a count badge on each tab. Once the view exists,
 * the pager and tabs are built first and the badges second, because the badges attach to tabs that
 * only exist after SetupWithViewPager. Badge text is set at creation and refreshed whenever the
 * view model reports a change to FavoritesBadge or MySearchesBadge. SelectPage lets other code
 * switch pages.
 */
using Android.OS;
using Google.Android.Material.Tabs;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.Utils;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;

namespace Dormevel.Mobile.Droid.AL.Fragments.Favorites
{
    public class FavoritesTabFragment : BasePageFragment<FavoritesTabViewModel>, IPageSelector
    {
        #region -----  Members  ------

        private FavoritesPagerAdapter _pagerAdapter;

        private TextView _txtFavoritesTabBadge;
        private TextView _txtAllSearchesTabBadge;

        #endregion

        #region -----  ViewOutlets  ------

        [ViewOutlet(Resource.Id.viewpager)]
        public NonSwipeableViewPager ViewPager { get; set; }

        [ViewOutlet(Resource.Id.tabLayout)]
        public TabLayout TabLayout { get; set; }

        #endregion

        #region -----  Init  ------

        public static FavoritesTabFragment NewInstance()
        {
            var fragment = new FavoritesTabFragment();
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.layout_favorites_tab, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            InitViewPager();
            InitBadges();
        }

        #endregion

        #region -----  Public  ------

        public void SelectPage(int pageIndex, bool avoidQuickFingersCheck = false)
        {
            // A null pager or a negative index is ignored, and otherwise the switch is animated.
            if (ViewPager != null && pageIndex >= 0)
                ViewPager.SetCurrentItem(pageIndex, true);
        }

        #endregion

        #region -----  Abstract Implementation  ------

        protected override ViewOffsetInfo[] GetViewOffsetsInfo()
        {
            // Only the tab strip gets an inset offset, applied as a margin for the first offset
            // kind and none for the second.
            return new[]
            {
                new ViewOffsetInfo(Resource.Id.tabLayout, InsetApplier.OffsetType.Margin, InsetApplier.OffsetType.None)
            };
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                // Only the two badge properties are handled here, and the text shown is read from
                // the matching ...Text property.
                case nameof(ViewModel.FavoritesBadge):
                    FragmentBadgeHelper.UpdateBadge(Activity, _txtFavoritesTabBadge, ViewModel.FavoritesBadgeText);
                    break;

                case nameof(ViewModel.MySearchesBadge):
                    FragmentBadgeHelper.UpdateBadge(Activity, _txtAllSearchesTabBadge, ViewModel.MySearchesBadgeText);
                    break;
            }
        }

        #endregion

        #region -----  Common  ------

        private void InitViewPager()
        {
            _pagerAdapter = new FavoritesPagerAdapter(ChildFragmentManager);
            ViewPager.Adapter = _pagerAdapter;
            // With two pages, a limit of 1 keeps the neighbouring page, so both page fragments
            // stay created while switching.
            ViewPager.OffscreenPageLimit = 1;

            TabLayout.SetupWithViewPager(ViewPager);

            // Clearing removes the tab-selected listener that SetupWithViewPager installed, so tab
            // taps reach the pager only through the listener added below.
            TabLayout.ClearOnTabSelectedListeners();

            var listener = new NoAnimateViewPagerOnTabSelectedListener(ViewPager);

            TabLayout.AddOnTabSelectedListener(listener);
        }

        private void InitBadges()
        {
            // Indexes 0 and 1 match the pager's positions, with favorites first and my searches
            // second.
            _txtFavoritesTabBadge = FragmentBadgeHelper.InitBadgeForTab(TabLayout, 0);
            _txtAllSearchesTabBadge = FragmentBadgeHelper.InitBadgeForTab(TabLayout, 1);

            // Sets the current text right away, and later changes arrive through
            // OnViewModelPropertyChanged.
            FragmentBadgeHelper.UpdateBadge(Activity, _txtFavoritesTabBadge, ViewModel.FavoritesBadgeText);
            FragmentBadgeHelper.UpdateBadge(Activity, _txtAllSearchesTabBadge, ViewModel.MySearchesBadgeText);
        }

        #endregion
    }
}
