using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.Widgets;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Tutorial;
using Google.Android.Material.Internal;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList
{
    /// <summary>
    /// Results list: the top scrollable widgets (sort tutorial, entry rules banner) come first,
    /// then one card per itinerary. Positions passed to the click hooks are adapter positions;
    /// GetModel maps them past the widgets.
    /// </summary>
    public abstract class BaseSearchResultsAdapter : RecyclerView.Adapter
    {
        protected readonly ItineraryBinder _itineraryBinder;
        protected readonly ILogger Logger;

        private readonly IFavoriteClickHandler _favoriteClickHandler;
        private readonly List<IItineraryViewModel> _items = new List<IItineraryViewModel>();
        private readonly List<BaseScrollableItemViewModel> _widgets = new List<BaseScrollableItemViewModel>();

        private const string Caller = nameof(BaseSearchResultsAdapter);

        /// <summary>
        /// Without a favourite click handler the favourite button does nothing.
        /// </summary>
        protected BaseSearchResultsAdapter(ILogger logger, IFavoriteClickHandler favoriteClickHandler)
        {
            Logger = logger;
            _favoriteClickHandler = favoriteClickHandler;
            _itineraryBinder = new ItineraryBinder();
        }

        public override int ItemCount => _widgets.Count + _items.Count;

        /// <summary>
        /// Replaces the itineraries; a null list clears them. The widgets stay.
        /// </summary>
        public void UpdateData(IEnumerable<IItineraryViewModel> items)
        {
            _items.Clear();
            if (items != null)
                _items.AddRange(items);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Replaces the widgets shown above the itineraries; a null list removes them.
        /// </summary>
        public void UpdateWidgets(IEnumerable<BaseScrollableItemViewModel> widgets)
        {
            _widgets.Clear();
            if (widgets != null)
                _widgets.AddRange(widgets);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// The itinerary at an adapter position, or null for a widget row or a position outside
        /// the list.
        /// </summary>
        public IItineraryViewModel GetModel(int position)
        {
            return _items.ElementAtOrDefault(position - _widgets.Count);
        }

        /// <summary>
        /// Layout resource ids serve as view types, so OnCreateViewHolder inflates the view type
        /// directly.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (position < _widgets.Count)
            {
                switch (_widgets[position])
                {
                    case SortTotalTutorialViewModel _:
                        return Resource.Layout.item_sort_total_tutorial;
                    case EntryRulesBannerViewModel _:
                        return Resource.Layout.entry_rule_banner;
                }
            }

            return Resource.Layout.itinerary_item_view;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(viewType, parent, false);

            if (viewType == Resource.Layout.item_sort_total_tutorial)
                return new SortByTotalTutorialViewHolder(view);
            if (viewType == Resource.Layout.entry_rule_banner)
                return new EntryRulesBannerViewHolder(view);

            return new SearchResultsItemViewHolder(view, OnClick, OnBottomButtonClick, OnFavoriteButtonClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                switch (holder)
                {
                    case SearchResultsItemViewHolder itemViewHolder:
                        BindItemViewHolder(itemViewHolder, position);
                        break;
                    case SortByTotalTutorialViewHolder tutorialViewHolder when _widgets[position] is SortTotalTutorialViewModel tutorial:
                        BindSortTotalTutorial(tutorialViewHolder, tutorial);
                        break;
                    case EntryRulesBannerViewHolder bannerViewHolder when _widgets[position] is EntryRulesBannerViewModel banner:
                        bannerViewHolder.EntryRulesBanner.Bind(banner);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A row that fails to bind keeps its old content; the rest of the list still shows.
                Logger.Error($"{Caller}.{nameof(OnBindViewHolder)}()", ex.Message, ex);
            }
        }

        protected virtual void BindItemViewHolder(SearchResultsItemViewHolder viewHolder, int position)
        {
            _itineraryBinder.BindItemViewHolder(viewHolder, GetModel(position), position);
        }

        /// <summary>
        /// A tap on an itinerary card.
        /// </summary>
        protected abstract void OnClick(int position);

        /// <summary>
        /// A tap on the card's bottom button; what the button does depends on the screen.
        /// </summary>
        protected virtual void OnBottomButtonClick(int position)
        {
        }

        private void OnFavoriteButtonClick(CheckableImageButton button, int position)
        {
            var model = GetModel(position);
            // A tap on a row that is gone by now is dropped.
            if (model == null)
                return;

            _favoriteClickHandler?.OnFavoriteButtonClick(model);
        }

        /// <summary>
        /// The part of the description that names the sort option is drawn in bold.
        /// </summary>
        private void BindSortTotalTutorial(SortByTotalTutorialViewHolder viewHolder, SortTotalTutorialViewModel tutorial)
        {
            viewHolder.NewText.Text = tutorial.NewText;

            var description = new SpannableString(tutorial.DescriptionText);
            var (start, count) = tutorial.GetBoldRange();
            if (start >= 0)
                description.SetSpan(new StyleSpan(TypefaceStyle.Bold), start, start + count, SpanTypes.ExclusiveExclusive);
            viewHolder.Description.TextFormatted = description;
        }
    }
}
