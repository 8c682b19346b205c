/*
 * Shows the favorites list inside a swipe-to-refresh container and forwards user actions to
 * FavoritesScreenViewModel. It hands its recycler, layout manager, adapter and swipe container to
 * the base collection fragment through overrides, and it finds its views itself instead of using
 * the outlet resolver. On each reload it pushes ViewModel.Items into the adapter and refreshes the
 * sort button. Card clicks arrive from FavoritesAdapter as view models and become a selection, an
 * untrack of the itinerary or an untrack of its group.
 */
using Android.OS;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using System;
using Android.Views;

namespace Dormevel.Mobile.Droid.AL.Fragments.Favorites
{
    public class FavoritesScreenFragment : BaseSyncableCollectionFragment<FavoritesScreenViewModel, object, ItineraryFavoriteCardViewModel, ItineraryFavoritesDataPrepared>
    {
        #region -----  Members  ------

        private RecyclerView _recycler;
        private ImageButton _buttonSort;
        private SwipeRefreshLayout _swipeContainer;

        private FavoritesAdapter _adapter;
        private RecyclerView.LayoutManager _layoutManager;

        #endregion

        #region -----  Abstract Implementation  ------

        protected override SwipeRefreshLayout SwipeContainer => _swipeContainer;

        protected override RecyclerView Recycler => _recycler;

        protected override RecyclerView.LayoutManager LayoutManager => _layoutManager;

        protected override RecyclerView.Adapter Adapter => _adapter;

        /// <summary>
        /// With the resolver off, RegisterElements is what finds the views by id.
        /// </summary>
        protected override bool UseViewOutletResolver => false;

        #endregion

        #region -----  Init  ------

        public static FavoritesScreenFragment NewInstance()
        {
            FavoritesScreenFragment fragment = new FavoritesScreenFragment();
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_favorites_screen, container, false);
            return view;
        }

        protected override void InitView()
        {
            // Views and adapter are assigned before base.InitView so that the overridden
            // properties above already return them when the base initialization runs.
            RegisterElements();
            InitRecycler();

            base.InitView();
        }

        #endregion

        #region -----  Data Filling  ------

        protected override void ReloadRecyclerView()
        {
            // The adapter copies the list, so later changes to ViewModel.Items appear only after
            // the next reload.
            _adapter.SetData(ViewModel.Items);
            BindSortButton();
        }

        #endregion

        #region -----  Events  ------

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            _buttonSort.Click += OnSortButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            // Removing the same handler keeps repeated register and unregister cycles from
            // stacking duplicate click handlers.
            _buttonSort.Click -= OnSortButtonClick;
        }

        #endregion

        #region -----  Common  ------

        private void RegisterElements()
        {
            _swipeContainer = View.FindViewById<SwipeRefreshLayout>(Resource.Id.btnSwipeContainer);
            _recycler = View.FindViewById<RecyclerView>(Resource.Id.recFavoritesList);
            _buttonSort = View.FindViewById<ImageButton>(Resource.Id.imBtnSortList);
        }

        private void InitRecycler()
        {
            _layoutManager = new LinearLayoutManager(Activity);
            _adapter = new FavoritesAdapter(OnItemClick, OnFavoriteButtonClick, OnRemoveGroupButtonClick);
        }

        private void BindSortButton()
        {
            _buttonSort.Visibility = ViewModel.SortingButtonVisible.GetVisibilityOrGone();
            // The icon follows the current sorting kind: Departure shows the calendar and
            // LastSearch shows the sorting icon, while any other kind passes 0, which leaves the
            // button without an image.
            _buttonSort.SetImageResource(ViewModel.SortingKind switch
            {
                FavoritesSortingKind.Departure => Resource.Drawable.ic_calendar,
                FavoritesSortingKind.LastSearch => Resource.Drawable.ic_sorting_abv,
                _ => 0
            });
        }

        private void OnItemClick(ItineraryFavoriteCardViewModel model)
        {
            ViewModel.OnItemSelected(model);
        }

        private void OnFavoriteButtonClick(ItineraryFavoriteCardViewModel model)
        {
            // On a favorite card the favorite button untracks that itinerary, while the
            // remove-group button below passes the same itinerary to OnGroupUntrack.
            ViewModel.OnItemUntrack(model?.ItineraryViewModel);
        }

        private void OnRemoveGroupButtonClick(ItineraryFavoriteCardViewModel model)
        {
            ViewModel.OnGroupUntrack(model?.ItineraryViewModel);
        }

        private void OnSortButtonClick(object sender, EventArgs e)
        {
            ViewModel.OnSortingButtonClick();
        }

        #endregion
    }
}
