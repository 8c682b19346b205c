/*
 * Shows favorite itinerary cards in a RecyclerView and turns taps on a card, its favorite button
 * or its remove-group button into callbacks that receive the card's view model. The adapter keeps
 * its own copy of the list, which SetData fills. Every click reports the holder's LayoutPosition,
 * and GetModel maps it back to a model, so a position outside the list gives null and the callback
 * is skipped. Binding fills the favorites-only fields and hands the shared itinerary part of the
 * card to ItineraryBinder.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Google.Android.Material.Internal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Droid.AL.Fragments.Favorites
{
    /// <summary>
    /// Adds dates and directions labels and a remove-group button to the search-result card layout,
    /// and hides the base layout's BtnBottom for favorites.
    /// </summary>
    public class FavoritesItemViewHolder : SearchResultsItemViewHolder
    {
        public FavoritesItemViewHolder(View itemView, Action<int> itemClick, Action<CheckableImageButton, int> favoriteButtonClick, Action<int> removeGroupButtonClick) : base(itemView, itemClick, null, favoriteButtonClick)
        {
            TxtDirections = itemView.FindViewById<TextView>(Resource.Id.txtDirections);
            TxtDates = itemView.FindViewById<TextView>(Resource.Id.txtDates);
            BtnRemoveGroup = itemView.FindViewById<ImageButton>(Resource.Id.btnRemoveGroup);

            BtnRemoveGroup.Click += (s, e) =>
            {
                // LayoutPosition is read at tap time rather than captured here because a recycled
                // holder is rebound to other positions; before the holder is laid out it is -1,
                // and the adapter then finds no model.
                removeGroupButtonClick?.Invoke(LayoutPosition);
            };

            BtnBottom.Visibility = ViewStates.Gone;
        }

        public TextView TxtDirections { get; set; }

        public TextView TxtDates { get; set; }

        public ImageButton BtnRemoveGroup { get; set; }
    }

    public class FavoritesAdapter : RecyclerView.Adapter
    {
        private readonly ItineraryBinder _itineraryBinder;

        /// <summary>
        /// Owned list whose contents SetData replaces, so a list passed in by a caller is never
        /// held by reference.
        /// </summary>
        private List<ItineraryFavoriteCardViewModel> _items;

        private readonly Action<ItineraryFavoriteCardViewModel> _modelSelected;

        private readonly Action<ItineraryFavoriteCardViewModel> _favoriteButtonClick;

        private readonly Action<ItineraryFavoriteCardViewModel> _removeButtonClick;

        public FavoritesAdapter(Action<ItineraryFavoriteCardViewModel> modelSelected, Action<ItineraryFavoriteCardViewModel> favoriteButtonClick, Action<ItineraryFavoriteCardViewModel> removeButtonClick)
        {
            _items = new List<ItineraryFavoriteCardViewModel>();
            _itineraryBinder = new ItineraryBinder();

            _modelSelected = modelSelected;
            _favoriteButtonClick = favoriteButtonClick;
            _removeButtonClick = removeButtonClick;
        }

        public override int ItemCount => _items.Count;

        /// <summary>
        /// Only FavoritesItemViewHolder is bound, which is the only holder type OnCreateViewHolder
        /// creates.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            switch (holder)
            {
                case FavoritesItemViewHolder favoritesItemViewHolder:
                    BindFavoriteItemViewHolder(favoritesItemViewHolder, position);
                    break;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // viewType is ignored, so every row uses the same favorites layout, inflated
            // unattached so RecyclerView can add it itself.
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.itinerary_item_view_favorites, parent, false);
            var itemViewHolder = new FavoritesItemViewHolder(view, OnItemClick, OnFavoriteButtonClick, OnRemoveGroupButtonClick);

            return itemViewHolder;
        }

        #region -----  Public  ------

        public void SetData(List<ItineraryFavoriteCardViewModel> items)
        {
            // A null list just empties the adapter; NotifyDataSetChanged then rebinds every
            // visible row because no per-item change is reported.
            _items.Clear();
            if (items != null)
            {
                _items.AddRange(items);
            }
            NotifyDataSetChanged();
        }

        #endregion

        #region -----  Events  ------

        private void OnItemClick(int position)
        {
            var model = GetModel(position);
            if (model != null)
                _modelSelected?.Invoke(model);
        }

        private void OnFavoriteButtonClick(CheckableImageButton button, int position)
        {
            var model = GetModel(position);
            // Favorite and remove-group clicks also require the card's ItineraryViewModel, which
            // the receivers pass on; a plain item tap only needs the card.
            if (model?.ItineraryViewModel == null)
                return;

            _favoriteButtonClick?.Invoke(model);
        }

        private void OnRemoveGroupButtonClick(int position)
        {
            var model = GetModel(position);
            if (model?.ItineraryViewModel == null)
                return;

            _removeButtonClick?.Invoke(model);
        }

        #endregion

        #region -----  Common  ------

        private ItineraryFavoriteCardViewModel GetModel(int position)
        {
            // ElementAtOrDefault returns null for a negative or too-large index, e.g. -1 from an
            // unplaced holder or 5 with 3 items, and every caller checks for that.
            var model = _items.ElementAtOrDefault(position);

            return model;
        }

        private void BindFavoriteItemViewHolder(FavoritesItemViewHolder favoritesItemViewHolder, int position)
        {
            var model = GetModel(position);
            if (model == null)
                return;

            favoritesItemViewHolder.TxtDates.Text = model.DatesText;
            favoritesItemViewHolder.TxtDates.Visibility = model.DatesVisible.GetVisibilityOrGone();

            favoritesItemViewHolder.TxtDirections.Text = model.RouteText;
            favoritesItemViewHolder.TxtDirections.Visibility = model.DirectionsVisible.GetVisibilityOrGone();
            // The remove-group button follows the same DirectionsVisible flag, so it shows exactly
            // when the route text shows.
            favoritesItemViewHolder.BtnRemoveGroup.Visibility = model.DirectionsVisible.GetVisibilityOrGone();

            _itineraryBinder.BindItemViewHolder(favoritesItemViewHolder, model.ItineraryViewModel, position);
        }

        #endregion
    }
}
