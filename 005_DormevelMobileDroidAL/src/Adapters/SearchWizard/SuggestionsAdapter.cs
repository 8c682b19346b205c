using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.DAL.Entities.Enums;
using Dormevel.Mobile.Droid.AL.Adapters.Common;
using Dormevel.Mobile.Droid.AL.Adapters.ViewHolders.Suggestions;
using Dormevel.Mobile.Droid.AL.Fragments.SearchWizard;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Adapters.SearchWizard
{
    /// <summary>
    /// Suggestions under the location input: past searches and locations (cities with their
    /// airports below them). A tap hands the suggestion to the click handler.
    /// </summary>
    internal class SuggestionsAdapter : RecyclerView.Adapter, RecyclerViewClickListener
    {
        /// <summary>
        /// Indent per nesting level of a location below its city.
        /// </summary>
        private const int DepthIndentDp = 16;

        private List<ISearchSuggestion> _suggestions;
        private readonly ISuggestionClickHandler _clickHandler;
        private readonly Activity _activity;

        public SuggestionsAdapter(List<ISearchSuggestion> suggestions, ISuggestionClickHandler clickHandler, Activity activity)
        {
            _suggestions = suggestions ?? new List<ISearchSuggestion>();
            _clickHandler = clickHandler;
            _activity = activity;
        }

        public override int ItemCount => _suggestions.Count;

        public void UpdateSuggestionsList(List<ISearchSuggestion> suggestions)
        {
            _suggestions = suggestions ?? new List<ISearchSuggestion>();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Layout resource ids serve as view types: past searches get their own row, locations
        /// share the other.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return _suggestions[position].SuggestionType == SuggestionType.PastSearch
                ? Resource.Layout.item_suggestion_past_search
                : Resource.Layout.item_suggestion_location;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(_activity).Inflate(viewType, parent, false);

            if (viewType == Resource.Layout.item_suggestion_past_search)
                return new PastSearchViewHolder(view, this);

            return new LocationViewHolder(view, this);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var suggestion = _suggestions[position];

            if (holder is PastSearchViewHolder pastSearchViewHolder && suggestion is PastSearchItemViewModel pastSearch)
                BindPastSearch(pastSearchViewHolder, pastSearch);
            else if (holder is LocationViewHolder locationViewHolder && suggestion is GeoLocationModel location)
                BindLocation(locationViewHolder, location);
        }

        /// <summary>
        /// NoPosition (-1), reported while a row is being removed, is ignored.
        /// </summary>
        public void OnClick(View view, int position)
        {
            var suggestion = _suggestions.ElementAtOrDefault(position);
            if (suggestion != null)
                _clickHandler?.OnSuggestionClick(suggestion);
        }

        private void BindPastSearch(PastSearchViewHolder viewHolder, PastSearchItemViewModel pastSearch)
        {
            viewHolder.RouteLocationsLabel.Text = pastSearch.Legs;
            viewHolder.DepartureToArrivalDatesLabel.Text = pastSearch.TripDates;
            viewHolder.CabinLabel.Text = pastSearch.CabinTypeTitle;
            viewHolder.PassangersCountLabel.Text = pastSearch.TotalPassengers;
            viewHolder.PriceLabel.Text = pastSearch.PriceFromText;
            viewHolder.PriceLabel.SetTextColor(Color.ParseColor(pastSearch.PriceColorHex));

            // Trend views are hidden when there is no trend, so a recycled row shows no stale one.
            viewHolder.TrendImage.Visibility = pastSearch.IsAnyTrend.GetVisibilityOrGone();
            viewHolder.TrendLabel.Visibility = pastSearch.IsAnyTrend.GetVisibilityOrGone();
            if (pastSearch.IsAnyTrend)
            {
                viewHolder.TrendImage.SetImageResource(pastSearch.IsUpTrend ? Resource.Drawable.ic_trend_up : Resource.Drawable.ic_trend_down);
                viewHolder.TrendLabel.Text = pastSearch.TrendFormattedText;
                viewHolder.TrendLabel.SetTextColor(Color.ParseColor(pastSearch.TrendColorHex));
            }
        }

        /// <summary>
        /// Cities and airports get their own icon; a location nested under a city (depth 2 and
        /// more) is indented by its depth.
        /// </summary>
        private void BindLocation(LocationViewHolder viewHolder, GeoLocationModel location)
        {
            viewHolder.SuggestionLocationLabel.Text = location.FullName;
            viewHolder.SuggestionLocationImage.SetImageResource(location.IsCity
                ? Resource.Drawable.ic_location_city
                : Resource.Drawable.ic_location_airport);

            var itemView = viewHolder.ItemView;
            var indent = _activity.ConvertDpToPx(DepthIndentDp * System.Math.Max(location.Depth - 1, 0));
            itemView.SetPadding(indent, itemView.PaddingTop, itemView.PaddingRight, itemView.PaddingBottom);
        }
    }
}
