/*
 * Extends the offer details list with two more row kinds: expandable leg headers and collapsed
 * legs. GetItemViewType asks the base first and otherwise maps a row's RowType to a layout id,
 * which is also the view type that OnCreateViewHolder inflates; OnBindViewHolder then fills the
 * matching holder. Tapping a header removes the rows under it, toggles its view model, inserts its
 * new rows in place and animates the arrow. Tapping a collapsed leg is passed to CollapsedLegClick
 * for the hosting fragment.
 */
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using System;
using Android.Graphics;
using Android.Views.Animations;
using Top.Defaults.Drawabletoolbox;
using Android.Views;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ItineraryDetails
{
    public class ItineraryDetailsAdapter : OfferDetailsAdapter
    {
        /// <summary>
        /// Set by the hosting fragment and given the adapter position that a collapsed leg holder
        /// reports; while it is null, those taps are ignored.
        /// </summary>
        public Action<int> CollapsedLegClick;

        /// <summary>
        /// Holders this class creates are bound here; any other holder goes to the base adapter.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is ItineraryLegDetailsHeaderViewHolder legHeaderViewHolder)
                BindItineraryLegHeaderViewHolder(legHeaderViewHolder, GetModel(position));
            else if (holder is ItineraryColapsedLegViewHolder collapsedLegViewHolder)
                BindCollapsedLegViewHolder(collapsedLegViewHolder, GetModel(position));
            else
                base.OnBindViewHolder(holder, position);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The base gets the first chance; a non-null holder means it handled this view type,
            // so only types it returned null for reach the code below.
            var superResult = base.OnCreateViewHolder(parent, viewType);
            if (superResult != null)
                return superResult;

            // The view type is itself a layout resource id, so it can be inflated directly.
            var view = LayoutInflater.From(parent.Context).Inflate(viewType, parent, false);
            if (viewType == Resource.Layout.offer_details_leg_pre_leg_header)
                return new ItineraryLegDetailsHeaderViewHolder(view);
            else if (viewType == Resource.Layout.itinerary_details_collapsed_leg)
                return new ItineraryColapsedLegViewHolder(view, OnCollapsedLegClick, AdaptForLargeScreens(parent.Context));
            else if (viewType == Resource.Layout.offer_details_leg_item)
                return new OfferDetailsLegViewHolder(view, AdaptForLargeScreens(parent.Context), true);
            else
                return null;
        }

        /// <summary>
        /// Zero (default) means no type was chosen: a non-zero base answer wins, then RowType
        /// decides, and any other row stays zero.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            var superResult = base.GetItemViewType(position);
            if (superResult != default)
                return superResult;

            var model = GetModel(position);
            if (model == null)
                return default;
            
            if (model.RowType == OfferDetailsRowType.ExpandableFlight)
                return Resource.Layout.offer_details_leg_pre_leg_header;
            else if (model.RowType == OfferDetailsRowType.CollapsedLeg)
                return Resource.Layout.itinerary_details_collapsed_leg;

            return default;
        }

        private void BindCollapsedLegViewHolder(ItineraryColapsedLegViewHolder legViewHolder, IOfferDetailsRow rowModel)
        {
            // Rows that are not CollapsedLeg, or that carry no leg view model, leave the holder
            // unbound, so a recycled holder keeps whatever it showed before.
            var legModel = (rowModel as CollapsedLeg)?.ItineraryLegViewModel;
            if (legModel == null || legViewHolder == null)
                return;

            legViewHolder.DepartureCode.Text = legModel.DepartureLocationId;
            legViewHolder.ArrivalCode.Text = legModel.ArrivalLocationId;
            legViewHolder.DepartureTime.Text = legModel.DepartureTimeFormattedText;
            legViewHolder.DepartureAmPm.Text = legModel.DepartureTimePeriod;
            legViewHolder.ArrivalTime.Text = legModel.ArrivalTimeFormattedText;
            legViewHolder.ArrivalAmPm.Text = legModel.ArrivalTimePeriod;
            // Hidden with Gone rather than left empty, so a blank period label takes no space.
            legViewHolder.ArrivalAmPm.Visibility = (!string.IsNullOrEmpty(legViewHolder.ArrivalAmPm.Text)).GetVisibilityOrGone();
            legViewHolder.ArrivalNextDay.Text = legModel.NextDayFormattedText;
            legViewHolder.ArrivalNextDay.Visibility = (!string.IsNullOrEmpty(legViewHolder.ArrivalNextDay.Text)).GetVisibilityOrGone();
            legViewHolder.StopsCount.Text = legModel.NumberOfStopsFormattedText;
            legViewHolder.FlightDuration.Text = legModel.TravelDurationHoursFormattedText;
            LegItemUtils.ToggleAirlineImageWithText(legViewHolder, legModel);
            LegItemUtils.SetStops(legViewHolder, legModel.NumberOfStops);
            legViewHolder.TxtDepartureAlt.Visibility = ViewStates.Gone;
            legViewHolder.TxtArrivalAlt.Visibility = ViewStates.Gone;

            legViewHolder.ImgAirportChange.Visibility = legModel.HasAirportChange.GetVisibilityOrGone();
            legViewHolder.ImgOvernight.Visibility = legModel.HasOvernightRequired.GetVisibilityOrGone();
            legViewHolder.ImgTightConnection.Visibility = legModel.HasTightConnection.GetVisibilityOrGone();

            // Enabled rows get untinted icons and the default grey border; disabled rows get dark
            // grey icons on a rounded, filled background. Both branches set every filter and the
            // background, so a recycled holder carries no state over from its previous row.
            if ((rowModel as CollapsedLeg)?.Enabled ?? false)
            {
                legViewHolder.ImgAirportChange.ClearColorFilter();
                legViewHolder.ImgOvernight.ClearColorFilter();
                legViewHolder.ImgTightConnection.ClearColorFilter();
                legViewHolder.AirlineLogo.ClearColorFilter();
                legViewHolder.ItemView.SetBackgroundResource(Resource.Drawable.border_grey_default_background);
            }
            else
            {
                var colorDarkGrayText = Color.ParseColor(GlobalConstants.Color.DarkGrayText);
                legViewHolder.ImgAirportChange.SetColorFilter(colorDarkGrayText);
                legViewHolder.ImgOvernight.SetColorFilter(colorDarkGrayText);
                legViewHolder.ImgTightConnection.SetColorFilter(colorDarkGrayText);
                legViewHolder.AirlineLogo.SetColorFilter(colorDarkGrayText);
                legViewHolder.ItemView.Background = new DrawableBuilder()
                    .Rounded()
                    .CornerRadius(legViewHolder.ItemView.Context.ConvertDpToPx(5))
                    .SolidColor(0x1F78909C)
                    .Build();
            }


        }

        private void BindItineraryLegHeaderViewHolder(ItineraryLegDetailsHeaderViewHolder holder, IOfferDetailsRow model)
        {
            // Only ExpandableLegViewModel rows are bound; the same instance is captured in the
            // click lambda and later looked up in the row list.
            var viewModel = model as ExpandableLegViewModel; 
            if (viewModel == null || holder == null)
                return;

            holder.Title.Text = viewModel.Title;
            holder.DepartureDate.Text = viewModel.DepratureDate;
            holder.ChangeButton.Text = viewModel.ButtonTitle;
            holder.ChangeButton.Visibility = viewModel.ChangeButtonVisible.GetVisibility();
            holder.ChangeButton.Clickable = viewModel.ChangeButtonEnabled;
            holder.ChangeButton.SetTextColor(Color.ParseColor(viewModel.ChangeButtonEnabled
                ? GlobalConstants.Color.TintBlue
                : GlobalConstants.Color.DarkGrayText));
            holder.ChangeButtonClick = viewModel.OnChangeButtonClick;
            // A static 90° rotation marks an expanded header; RotateImage resets it before
            // animating.
            holder.ArrowImage.Rotation = viewModel.Expanded ? 90 : 0;
            holder.ArrowImage.SetColorFilter(Color.ParseColor(viewModel.ArrowColor));
            // Reassigned on every bind so a recycled holder acts on the row it currently shows.
            holder.HeaderClick = () => OnHeaderClick(holder, viewModel);
        }

        /// <summary>
        /// Replaces the rows under a header in place: with the header at index 2 and RowCount 3,
        /// indexes 3–5 are removed, ToggleExpand runs, and the new Rows are inserted from index 3.
        /// The removal uses the RowCount read before the toggle and the insert notice uses the one
        /// read after it, so the two counts can differ.
        /// </summary>
        private void OnHeaderClick(ItineraryLegDetailsHeaderViewHolder holder, ExpandableLegViewModel viewModel)
        {
            // For a header that is the last row, the index equals Count and the check below
            // returns; a header missing from _rows gives IndexOf −1 and so index 0.
            var viewModelIndex = _rows.IndexOf(viewModel) + 1;
            // Out of bounds
            if (viewModelIndex >= _rows.Count)
                return;

            if (!viewModel.Expandable)
                return;

            // Animated from the current Expanded value, before ToggleExpand runs.
            RotateImage(holder.ArrowImage, viewModel.Expanded);

            _rows.RemoveRange(viewModelIndex, viewModel.RowCount);
            NotifyItemRangeRemoved(viewModelIndex, viewModel.RowCount);

            viewModel.ToggleExpand();

            _rows.InsertRange(viewModelIndex, viewModel.Rows);
            NotifyItemRangeInserted(viewModelIndex, viewModel.RowCount);
        }

        /// <summary>
        /// Passes the holder's position to the fragment's handler, if one is set.
        /// </summary>
        private void OnCollapsedLegClick(int position) => CollapsedLegClick?.Invoke(position);

        /// <summary>
        /// Clears the static rotation first, because a view animation is drawn on top of the view's
        /// own rotation; FillAfter keeps the end angle after the 250 ms spin about the centre.
        /// Expanded goes from 90° to 0°, collapsed from 0° to 90°.
        /// </summary>
        private void RotateImage(ImageView image, bool expanded)
        {
            image.Rotation = 0;
            var fromAngle = expanded ? 90 : 0;
            var toAngle = expanded ? 0 : 90;
            var rotate = new RotateAnimation(fromAngle, toAngle, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f)
            {
                Duration = 250,
                Interpolator = new LinearInterpolator(),
                FillAfter = true
            };
            image.StartAnimation(rotate);
        }
    }
}
