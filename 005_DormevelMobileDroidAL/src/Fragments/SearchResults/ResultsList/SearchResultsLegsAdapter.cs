/*
 * Binds the leg rows of one itinerary card from a list of leg view models, which it copies on each
 * update. Each bind fills the row's texts and hides the optional ones that are empty. It redraws
 * the airline logo and stop dots through LegItemUtils, and greys the row out once decolorization
 * has been set. Row taps become a tap on the card: the row holder reports the leg's own position,
 * which is dropped, and the parent callback gets ParentLayoutPosition instead.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList
{
    /// <summary>
    /// Leg rows inside one itinerary card. A tap on any leg counts as a tap on the card, so the
    /// click reports the card's position, not the leg's.
    /// </summary>
    public class SearchResultsLegsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// The adapter owns this copy of the legs and UpdateData refills it, so later changes to
        /// the caller's list show only after the next update.
        /// </summary>
        private readonly List<ItineraryLegViewModel> _legs = new List<ItineraryLegViewModel>();
        private readonly Action<int> _parentItemClick;
        private bool _isAlternativeDate;
        private ColorFilter _decolorizationFilter;
        private Color _decolorizationTextColor;
        private bool _isDecolorized;

        /// <summary>
        /// Adapter position of the card these legs belong to; set on every bind of the card.
        /// </summary>
        public int ParentLayoutPosition { get; set; }

        public override int ItemCount => _legs.Count;

        public SearchResultsLegsAdapter(Action<int> parentItemClick)
        {
            _parentItemClick = parentItemClick;
        }

        /// <summary>
        /// Alternative-date cards also show the departure and arrival dates of each leg.
        /// </summary>
        public void UpdateData(List<ItineraryLegViewModel> legs, bool isAlternativeDate)
        {
            // Clearing before adding means a null list leaves the card with no leg rows rather
            // than the previous card's legs.
            _legs.Clear();
            if (legs != null)
                _legs.AddRange(legs);
            _isAlternativeDate = isAlternativeDate;
            // Rebinds every row, which also reapplies the alternative-date flag to rows already on
            // screen.
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Every leg row bound from now on is greyed out with these colours.
        /// </summary>
        public void SetDecolorization(ColorFilter imageFilter, Color textColor)
        {
            _decolorizationFilter = imageFilter;
            _decolorizationTextColor = textColor;
            _isDecolorized = true;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.itm_rt_searchresults_leg, parent, false);
            return new SearchResultsLegsItemViewHolder(view, OnLegClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is SearchResultsLegsItemViewHolder viewHolder))
                return;

            var leg = _legs[position];

            viewHolder.DepartureCode.Text = leg.DepartureLocationId;
            viewHolder.ArrivalCode.Text = leg.ArrivalLocationId;
            viewHolder.DepartureTime.Text = leg.DepartureTimeFormattedText;
            viewHolder.DepartureAmPm.Text = leg.DepartureTimePeriod;
            viewHolder.ArrivalTime.Text = leg.ArrivalTimeFormattedText;
            viewHolder.ArrivalAmPm.Text = leg.ArrivalTimePeriod;
            // The arrival period and next-day text collapse when empty; the departure period view
            // keeps its visibility whatever its text.
            viewHolder.ArrivalAmPm.Visibility = (!string.IsNullOrEmpty(leg.ArrivalTimePeriod)).GetVisibilityOrGone();
            viewHolder.ArrivalNextDay.Text = leg.NextDayFormattedText;
            viewHolder.ArrivalNextDay.Visibility = (!string.IsNullOrEmpty(leg.NextDayFormattedText)).GetVisibilityOrGone();
            viewHolder.StopsCount.Text = leg.NumberOfStopsFormattedText;
            viewHolder.FlightDuration.Text = leg.TravelDurationHoursFormattedText;
            LegItemUtils.ToggleAirlineImageWithText(viewHolder, leg);
            LegItemUtils.SetStops(viewHolder, leg.NumberOfStops);

            viewHolder.TxtDepartureAlt.Text = leg.DepartureAltDate;
            viewHolder.TxtArrivalAlt.Text = leg.ArrivalAltDate;
            // The dates are written even when hidden, so only the flag decides whether they show.
            viewHolder.TxtDepartureAlt.Visibility = _isAlternativeDate.GetVisibilityOrGone();
            viewHolder.TxtArrivalAlt.Visibility = _isAlternativeDate.GetVisibilityOrGone();

            viewHolder.ImgAirportChange.Visibility = leg.HasAirportChange.GetVisibilityOrGone();
            viewHolder.ImgOvernight.Visibility = leg.HasOvernightRequired.GetVisibilityOrGone();
            viewHolder.ImgTightConnection.Visibility = leg.HasTightConnection.GetVisibilityOrGone();

            // SetDecolorization does not notify, so rows already bound keep their colours until
            // their next bind, for example after UpdateData.
            if (_isDecolorized)
                viewHolder.DecolorizeWith(_decolorizationTextColor, _decolorizationFilter);
        }

        /// <summary>
        /// The leg index is dropped, so every leg of a card reports ParentLayoutPosition: leg 0 and
        /// leg 2 of card 5 both report 5.
        /// </summary>
        private void OnLegClick(int legPosition) => _parentItemClick?.Invoke(ParentLayoutPosition);
    }
}
