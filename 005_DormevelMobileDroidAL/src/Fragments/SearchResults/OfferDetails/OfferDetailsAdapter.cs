/*
 * Feeds a RecyclerView with an offer's details: a few header banners (confidence and entry-rule
 * views) first, then a flat list of leg, sector and change-leg rows. SetHeaderBanners and SetData
 * fill the two lists, and every adapter position is mapped onto them by taking the banners first
 * and then subtracting their count to index the rows. GetItemViewType returns a layout resource
 * id, which OnCreateViewHolder both inflates and switches on to pick the holder; OnBindViewHolder
 * then copies the row's view model into the holder's views. Clicks on a holder come back here with
 * the adapter position and are forwarded to the matching view model, and expand or collapse clicks
 * rebind the row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Layovers;
using Dormevel.Mobile.Core.AL.ViewModels.Tooltips.Common;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.Widgets;
using Dormevel.Mobile.Droid.AL.Tooltip;
using Dormevel.Mobile.Droid.AL.Tooltip.Content;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Enums;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Google.Android.Flexbox;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails
{
    public class OfferDetailsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// True when the diagonal returned by GetScreenDiagonal is 5 or more; the result is passed
        /// to each row holder as its largeScreen flag.
        /// </summary>
        protected bool AdaptForLargeScreens(Context context) => context.GetScreenDiagonal() >= 5d;
        /// <summary>
        /// Banners and rows share one position range: with 2 banners and 6 rows there are 8 items,
        /// banners at positions 0 and 1 and rows at 2 through 7.
        /// </summary>
        public override int ItemCount => _rows.Count + _headerBanners.Count;

        public int ExtraItemsCount => _headerBanners.Count;
        private readonly List<object> _headerBanners = new List<object>();
        protected readonly List<IOfferDetailsRow> _rows = new List<IOfferDetailsRow>();
        /// <summary>
        /// Pink marks bus and train sectors and gray marks aircraft sectors in
        /// SetSectorTransportIcon.
        /// </summary>
        private readonly Color _pinkColor;
        private readonly Color _grayColor;
        public OfferDetailsAdapter()
        {
            _pinkColor = Color.ParseColor("#FA6C7D");
            _grayColor = Color.ParseColor("#9B9B9B");
        }

        /// <summary>
        /// Copies the banners in their list order, so index 0 becomes position 0. The list is
        /// replaced but no notify call is made here, so the RecyclerView only sees the change after
        /// a later notify, such as the one in SetData.
        /// </summary>
        public void SetHeaderBanners(ArrayList models)
        {
            _headerBanners.Clear();
            _headerBanners.AddRange(models.ToArray());
        }

        /// <summary>
        /// Replaces all rows and rebinds the whole list. A null argument leaves the row list empty,
        /// so only banners remain.
        /// </summary>
        public void SetData(List<IOfferDetailsRow> rows)
        {
            _rows.Clear();
            if (rows != null)
                _rows.AddRange(DecomposeRows(rows));
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Banner positions are checked first, because GetModel for them would index the rows with
        /// a negative number.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (TryGetHeaderModel(position, out var headerModel))
            {
                BindHeaderModel(holder, headerModel);
                return;
            }

            var viewModel = GetModel(position);

            // A holder whose type does not match one of these three gets no row binding.
            if (holder is OfferDetailsLegViewHolder legViewHolder)
                BindLegViewHolder(legViewHolder, viewModel);
            else if (holder is OfferDetailsSectorViewHolder sectorViewHolder)
                BindSector(sectorViewHolder, viewModel);
            else if (holder is OfferDetailsChangeLegViewHolder changeLegViewHolder)
                BindChangeLeg(changeLegViewHolder, viewModel);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // viewType is the layout id produced by GetItemViewType, so it is inflated directly
            // without a lookup table.
            var view = LayoutInflater.From(parent.Context).Inflate(viewType, parent, false);

            switch (viewType)
            {
                case Resource.Layout.confidence_view:
                    return new OfferDetailsConfidenceViewHolder(view as ConfidenceView);
                case Resource.Layout.entry_rule_banner:
                    return new EntryRulesBannerViewHolder(view);
                case Resource.Layout.offer_details_leg_widget:
                    // Leg rows built by this adapter are always created with isExpandableCell set to false.
                    return new OfferDetailsLegViewHolder(view, largeScreen: AdaptForLargeScreens(parent.Context), isExpandableCell: false);
                case Resource.Layout.offer_details_sector_widget:
                    // Each callback gets back the adapter position, banners included, and resolves
                    // its row through GetModel.
                    return new OfferDetailsSectorViewHolder(view,
                        largeScreen: AdaptForLargeScreens(parent.Context),
                        highlihtsClick: OnHighlightsClick,
                        openFareRulesClick: OpenFareRules,
                        openBaggageAllowanceClick: OpenBaggageAllowance,
                        expandAtion: ExpandAmenitiesClick,
                        collapseAtion: CollapseAmenitiesClick,
                        toolTipViewHandler: ShowTooltipByView);
                case Resource.Layout.offer_change_leg:
                    return new OfferDetailsChangeLegViewHolder(view, AdaptForLargeScreens(parent.Context), OnChangeLegSelected);
                default:
                    // A view type with no matching layout case gets no holder here.
                    return null;
            }
        }

        public override int GetItemViewType(int position)
        {
            // A banner that is neither a ConfidenceViewModel nor an EntryRulesBannerViewModel
            // drops through to the row lookup below. There its negative row index makes GetModel
            // return null, and the result is 0.
            if (TryGetHeaderModel(position, out var headerModel))
            {
                switch (headerModel)
                {
                    case ConfidenceViewModel _:
                        return Resource.Layout.confidence_view;
                    case EntryRulesBannerViewModel _:
                        return Resource.Layout.entry_rule_banner;
                }
            }
            
            var viewModel = GetModel(position);

            if (viewModel == null)
                return 0;

            // Each row type maps to the layout that OnCreateViewHolder inflates for it; any other
            // row type gives 0.
            if (viewModel.RowType == OfferDetailsRowType.Leg)
                return Resource.Layout.offer_details_leg_widget;
            else if (viewModel.RowType == OfferDetailsRowType.Sector)
                return Resource.Layout.offer_details_sector_widget;
            else if (viewModel.RowType == OfferDetailsRowType.ChangeLeg)
                return Resource.Layout.offer_change_leg;
            return 0;
        }

        /// <summary>
        /// Flattens one level of nesting: each expandable row is followed by its inner rows. For
        /// example, [A with inner B and C, then D] becomes [A, B, C, D]. Inner rows that are
        /// themselves expandable are not opened further, and a null inner list adds nothing.
        /// </summary>
        private IEnumerable<IOfferDetailsRow> DecomposeRows(List<IOfferDetailsRow> rows)
        {
            var results = new List<IOfferDetailsRow>();
            foreach (var row in rows ?? Enumerable.Empty<IOfferDetailsRow>())
            {
                results.Add(row);
                if (row is IExpandableSection expandableRow)
                {
                    foreach (var innerRow in expandableRow.Rows ?? Enumerable.Empty<IOfferDetailsRow>())
                    {
                        results.Add(innerRow);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Rows of another model type or a null holder are ignored, so the holder keeps whatever it
        /// showed before.
        /// </summary>
        private void BindChangeLeg(OfferDetailsChangeLegViewHolder viewHolder, IOfferDetailsRow viewModel)
        {
            if (!(viewModel is ChangeLegViewModel castedViewModel) || viewHolder == null)
                return;
            
            viewHolder.Title.Text = castedViewModel.Title;
            viewHolder.Button.Text = castedViewModel.ButtonTitle;
        }

        private void BindLegViewHolder(OfferDetailsLegViewHolder viewHolder, IOfferDetailsRow viewModel)
        {
            if (!(viewModel is LegDetailsViewModel castedViewModel) || viewHolder == null)
                return;
            viewHolder.RouteText.Text = castedViewModel.RouteTitle;
            viewHolder.LegDurationText.Text = castedViewModel.LegDurationTitle;
            viewHolder.LegStopsText.Text = castedViewModel.StopsInfoTitle;
            viewHolder.LegDayArrivalText.Text = castedViewModel.ArrivalInfoTitle;
            // The second dot separator appears only when there is arrival info text to follow it.
            viewHolder.DotView2.Visibility =
                UIExtentions.GetVisibilityOrGone(!string.IsNullOrEmpty(castedViewModel.ArrivalInfoTitle));
            viewHolder.MonthText.Text = castedViewModel.DepartureMonthText;
            viewHolder.DayText.Text = castedViewModel.DepartureDayText;

            // adding baggage
            if (castedViewModel.BaggageInfo.ShowBaggage)
            {
                SetupLegBaggage(viewHolder.LegCarryOnBaggageImage, viewHolder.LegCarryOnBaggageText, castedViewModel.BaggageInfo.CarryOnBag);
                SetupLegBaggage(viewHolder.LegBaggageImage, viewHolder.LegBaggageText, castedViewModel.BaggageInfo.CheckedBags);
                viewHolder.LegBaggageLayout.Visibility = UIExtentions.GetVisibilityOrGone(castedViewModel.BaggageInfo.CheckedBags.ShowBaggage);
            }
            else
            {
                SetupLegBaggage(viewHolder.LegCarryOnBaggageImage, viewHolder.LegCarryOnBaggageText, null);
                SetupLegBaggage(viewHolder.LegBaggageImage, viewHolder.LegBaggageText, castedViewModel.BaggageInfo.InfoRow);
            }

            // The review block is always hidden for legs in this adapter.
            viewHolder.LegReviewLayout.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// A null row hides both icon and label. A row with ShowBaggage false also hides them but
        /// returns before touching color or text, so those keep their earlier values while hidden.
        /// </summary>
        private void SetupLegBaggage(ImageView baggageImageView, TextView baggageLabel, BaggageInfoRow baggage)
        {
            if (baggage == null)
            {
                baggageImageView.Visibility = ViewStates.Gone;
                baggageLabel.Visibility = ViewStates.Gone;
                return;
            }

            baggageImageView.Visibility = UIExtentions.GetVisibilityOrGone(baggage.ShowBaggage);
            baggageLabel.Visibility = UIExtentions.GetVisibilityOrGone(baggage.ShowBaggage);

            if (!baggage.ShowBaggage)
                return;

            // ForeColor must be a string Color.ParseColor accepts, such as #RRGGBB; the same color
            // tints the icon and the label.
            var baggageColor = Color.ParseColor(baggage.ForeColor);
            baggageImageView.SetColorFilter(baggageColor);
            baggageLabel.SetTextColor(baggageColor);
            baggageLabel.Text = baggage.AmountText;
        }

        private void BindSector(OfferDetailsSectorViewHolder viewHolder, IOfferDetailsRow viewModel)
        {
            if (!(viewModel is SectorDetailsViewModel castedViewModel) || viewHolder == null)
                return;
            
            viewHolder.TxtDepCode.Text = castedViewModel.DepartureLocationID;
            viewHolder.TxtDepTime.Text = castedViewModel.DepartureTimeTitle;
            viewHolder.TxtDepDate.Text = castedViewModel.DepartureDayTitle;
            
            viewHolder.TxtArrCode.Text = castedViewModel.ArrivalLocationID;
            viewHolder.TxtArrTime.Text = castedViewModel.ArrivalTimeTitle;
            viewHolder.TxtArrPlusDays.Text = castedViewModel.ArrivalDaysShiftText;
            viewHolder.TxtArrPlusDays.Visibility = UIExtentions.GetVisibilityOrGone(castedViewModel.IsArrivalDayShift);
            viewHolder.TxtArrDate.Text = castedViewModel.ArrivalDayTitle;

            // The logo is looked up by drawable name. When an id above 0 is found the image is
            // shown and the carrier text is cleared; otherwise the carrier id is shown as text in
            // its place.
            var flightLogoResourceId =
                viewHolder.ItemView.Context.GetResourceIdByName(castedViewModel.FlightLogoImage, ResourceType.Drawable);
            viewHolder.ImgFlightLogo.SetImageResource(flightLogoResourceId);
            // Uses GetVisibility rather than GetVisibilityOrGone, unlike the other bindings in
            // this method.
            viewHolder.ImgFlightLogo.Visibility = UIExtentions.GetVisibility(flightLogoResourceId > 0);
            viewHolder.TxtFlightLogo.Text = flightLogoResourceId > 0 ? string.Empty : castedViewModel.CarrierId;
            viewHolder.TxtFlightNumber.Text = castedViewModel.FlightNumber;
            viewHolder.TxtFlightOperatedBy.Text = castedViewModel.CarrierNameShortTitle;
            viewHolder.TxtCabinDivider.Visibility = UIExtentions.GetVisibilityOrGone(castedViewModel.ShowCabinFareBasisDivider);
            viewHolder.TxtFareBasis.Text = castedViewModel.FareBasisTitle;
            viewHolder.TxtCabinType.Text = castedViewModel.CabinTypeTitle;
            viewHolder.TxtFlightDuration.Text = castedViewModel.FlightDurationTitle;
            viewHolder.TxtFlightDistance.Text = castedViewModel.FlightDistanceTitle;
            // These helpers clear and refill their containers on each bind, because a recycled
            // holder still carries views added for its previous row.
            SetSectorStops(viewHolder, castedViewModel.Stops);
            SetSectorTransportIcon(viewHolder, castedViewModel.TransportType);
            SetupSectorStyle(viewHolder, castedViewModel.IsFirst, castedViewModel.IsLast);
            SetupLayovers(viewHolder, castedViewModel);
            // Highlights and the aircraft type text are mutually exclusive: HasHighlights shows
            // the chips and hides the transport text, and its absence does the reverse.
            viewHolder.HighlightsContainer.Visibility = UIExtentions.GetVisibilityOrGone(castedViewModel.HasHighlights);
            viewHolder.TxtTransportType.Visibility = UIExtentions.GetVisibilityOrGone(!castedViewModel.HasHighlights);
            if (castedViewModel.HasHighlights)
                AddSectorHighlightViews(viewHolder.HighlightsContainer, castedViewModel.Highlights);
            else
                viewHolder.TxtTransportType.Text = castedViewModel.AircraftTypeTitle;
            BindAmenities(viewHolder, castedViewModel.Amenities);
        }

        private void AddSectorHighlightViews(FlexboxLayout highlightsContainer,
            List<HighlightViewModel> highlights)
        {
            // Old chips are removed first so a recycled holder does not pile new highlights onto
            // those of its last row.
            highlightsContainer.RemoveAllViews();
            foreach (var highlight in highlights)
            {
                var highlightView = new TextView(highlightsContainer.Context);
                // This white text color is overwritten further down by the highlight's own color.
                highlightView.SetTextColor(Color.White);
                highlightView.TextSize = 11;
                highlightView.SetTypeface(Typeface.Create("sans-serif", TypefaceStyle.Bold), TypefaceStyle.Bold);
                // 4dp and 2dp are converted to pixels for the current density; at a density of 2.0
                // this gives 8px horizontal and 4px vertical padding.
                var horizontalPadding =
                    (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 4f,
                        highlightsContainer.Context.Resources.DisplayMetrics);
                var verticalPadding =
                    (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 2f,
                        highlightsContainer.Context.Resources.DisplayMetrics);
                highlightView.Text = highlight.Text;
                // One parsed color serves both the chip border drawable and the chip text.
                var hihglightColor = Color.ParseColor(highlight.HihghlightColor);
                highlightView.Background = DrawableUtils.GetBorderedRoundedRect(highlightsContainer.Context,
                    hihglightColor, 4, 1);
                highlightView.SetTextColor(hihglightColor);
                highlightView.SetPadding(horizontalPadding, verticalPadding, horizontalPadding, verticalPadding);
                highlightsContainer.AddView(highlightView);
            }
        }

        private void SetupLayovers(OfferDetailsSectorViewHolder viewHolder, SectorDetailsViewModel castedViewModel)
        {
            // The line next to the layovers copies the container's visibility, so both appear or
            // hide together.
            viewHolder.LayoutLayover.RemoveAllViews();
            var hasLayovers = castedViewModel.HasLayovers;
            viewHolder.LayoutLayover.Visibility = UIExtentions.GetVisibilityOrGone(hasLayovers);
            viewHolder.LayoverLine.Visibility = viewHolder.LayoutLayover.Visibility;
            if (!hasLayovers)
                return;
            viewHolder.LayoverLine.SetBackgroundColor(Color.ParseColor(castedViewModel.LineColor));
            // Corner radius 5 and stroke width 2 are passed to GradientDrawable, which measures
            // them in pixels, not dp.
            var drawable = new GradientDrawable();
            drawable.SetColor(Color.ParseColor(castedViewModel.MiddleContainerColor));
            drawable.SetCornerRadius(5);
            drawable.SetStroke(2, Color.ParseColor(castedViewModel.LineColor));
            viewHolder.LayoutLayover.Background = drawable;

            // Each layover gets its own inflated row added in list order; the foreach variable is
            // a new variable per pass, so each click handler captures its own layover and view.
            foreach (var layover in castedViewModel.Layovers)
            {
                var layoverView = LayoutInflater.From(viewHolder.ItemView.Context)
                    .Inflate(Resource.Layout.offer_details_layover, viewHolder.LayoutLayover, false);

                var layoverStatus = layoverView.FindViewById<ImageView>(Resource.Id.sectorLayoverStatus);

                // Layover types not listed here keep the information icon.
                var resourceId = Resource.Drawable.issue_popup_information;
                switch (layover.LayoverType)
                {
                    case SectorLayover.TightConnection:
                        resourceId = Resource.Drawable.issue_popup_error;
                        break;
                    case SectorLayover.AirportChange:
                        resourceId = Resource.Drawable.issue_popup_warning;
                        break;
                    case SectorLayover.Overnight:
                        resourceId = Resource.Drawable.ic_layover_overnight;
                        break;
                }

                layoverStatus.SetImageResource(resourceId);
                layoverView.FindViewById<TextView>(Resource.Id.txtLayoverDesc).Text = layover.DescriptionText;
                layoverView.FindViewById<TextView>(Resource.Id.txtLayoverLocation).Text = layover.LocationText;
                // The handler also captures the sector model so the click can report itself
                // through OnLayoverSelected.
                layoverView.Click += (s, e) => ShowLayoverTooltip(layoverView, layover, castedViewModel);
                viewHolder.LayoutLayover.AddView(layoverView);
            }
        }

        /// <summary>
        /// The dots are always cleared, but a null model returns before the stops button is
        /// touched, so its visibility and text stay as they were.
        /// </summary>
        private void SetSectorStops(OfferDetailsSectorViewHolder viewHolder, StopInfoViewModel viewModel)
        {
            viewHolder.ViewFlightStopsDotsContainer.RemoveAllViews();
            if (viewModel == null)
                return;

            // One dot per stop: NumStops 2 adds two dots, while 0 or a negative count adds none.
            for (int i = 0; i < viewModel.NumStops; i++)
            {
                viewHolder.ViewFlightStopsDotsContainer.AddView(GetStopDotView(viewHolder.ItemView.Context));
            }

            viewHolder.BtnStops.Visibility = UIExtentions.GetVisibilityOrGone(viewModel.ShowStopsButton);
            viewHolder.BtnStops.Text = viewModel.StopsCountTitle;
        }

        /// <summary>
        /// Builds a 5dp square dot with layout weight 1, so several dots share the container width
        /// evenly. Its LinearLayout parameters assume the dots container is a LinearLayout.
        /// </summary>
        private View GetStopDotView(Context context)
        {
            var dot = new ImageView(context);
            dot.SetImageResource(Resource.Drawable.ic_plane_stop_dot);
            var pixelMargin =
                (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, context.Resources.DisplayMetrics);
            var layoutParams = new LinearLayout.LayoutParams(pixelMargin, pixelMargin, 1f) {Gravity = GravityFlags.CenterVertical};
            dot.LayoutParameters = layoutParams;
            return dot;
        }

        private void SetSectorTransportIcon(OfferDetailsSectorViewHolder viewHolder,
            Core.BL.Data.Models.Search.Offer.AircraftTransportType transportType)
        {
            // Transport types outside the three cases keep icon resource 0, which clears the
            // image, and the gray color.
            int iconRes = 0;
            Color color = _grayColor;
            switch (transportType)
            {
                case Core.BL.Data.Models.Search.Offer.AircraftTransportType.Aircraft:
                    iconRes = Resource.Mipmap.ic_plane04_sectoricon;
                    color = _grayColor;
                    break;
                case Core.BL.Data.Models.Search.Offer.AircraftTransportType.Bus:
                    iconRes = Resource.Drawable.ic_plane02_sectoricon;
                    color = _pinkColor;
                    break;
                case Core.BL.Data.Models.Search.Offer.AircraftTransportType.Train:
                    iconRes = Resource.Drawable.ic_plain03_sectoricon;
                    color = _pinkColor;
                    break;
            }

            viewHolder.ImgPlane.SetImageResource(iconRes);
            viewHolder.ImgPlane.SetColorFilter(color);
            viewHolder.ViewGrayLine.SetBackgroundColor(color);
        }

        /// <summary>
        /// Picks the card background from the sector's place in its leg: first and last is single,
        /// first only is top, last only is bottom, and neither is middle.
        /// </summary>
        private void SetupSectorStyle(OfferDetailsSectorViewHolder viewHolder, bool isFirst, bool isLast)
        {
            if (isFirst && isLast)
                viewHolder.ItemView.SetBackgroundResource(Resource.Drawable.bg_leg_sector_single);
            else if (isFirst && !isLast)
                viewHolder.ItemView.SetBackgroundResource(Resource.Drawable.bg_leg_sector_top);
            else if (!isFirst && isLast)
                viewHolder.ItemView.SetBackgroundResource(Resource.Drawable.bg_leg_sector_bottom);
            else
                viewHolder.ItemView.SetBackgroundResource(Resource.Drawable.bg_leg_sector_middle);
        }

        private void BindAmenities(OfferDetailsSectorViewHolder viewHolder, OfferAmenitiesViewModel amenities)
        {
            // Expanded fills the nine detail blocks; collapsed fills seven small icons, leaving
            // out carry-on and fare rules. A null amenities model takes the collapsed path, where
            // every icon is hidden.
            if (amenities?.IsExpanded == true)
            {
                SetupExpandedAmenities(viewHolder.AmenitiesCarryonBlock, amenities.CarryOnBaggage);
                SetupExpandedAmenities(viewHolder.AmenitiesAircraftBlock, amenities.Aircraft);
                SetupExpandedAmenities(viewHolder.AmenitiesBaggageBlock, amenities.Baggage);
                SetupExpandedAmenities(viewHolder.AmenitiesSeatBlock, amenities.Seat);
                SetupExpandedAmenities(viewHolder.AmenitiesMealBlock, amenities.Food);
                SetupExpandedAmenities(viewHolder.AmenitiesPowerBlock, amenities.Power);
                SetupExpandedAmenities(viewHolder.AmenitiesWifiBlock, amenities.Wifi);
                SetupExpandedAmenities(viewHolder.AmenitiesEntertainmentBlock, amenities.Entertainment);
                SetupExpandedAmenities(viewHolder.AmenitiesFareRulesBlock, amenities.FareRules);
            }
            else
            {
                SetupAmenityIcon(viewHolder.ImgCollapsedAmenityAircraft, amenities?.Aircraft);
                SetupAmenityIcon(viewHolder.ImgCollapsedAmenityBaggage, amenities?.Baggage);
                SetupAmenityIcon(viewHolder.ImgCollapsedAmenitySeat, amenities?.Seat);
                SetupAmenityIcon(viewHolder.ImgCollapsedAmenityMeal, amenities?.Food);
                SetupAmenityIcon(viewHolder.ImgCollapsedAmenityPower, amenities?.Power);
                SetupAmenityIcon(viewHolder.ImgCollapsedAmenityWifi, amenities?.Wifi);
                SetupAmenityIcon(viewHolder.ImgCollapsedAmenityEntertainment, amenities?.Entertainment);
            }

            // Runs after either branch so only the layout matching the current state is visible.
            SetAmenitiesExpanded(viewHolder, amenities?.IsExpanded == true);
        }

        /// <summary>
        /// A missing model or IsNoInfo hides the icon. Otherwise the tint is OverridenIconColor
        /// when IsOverridenColor is set and IconStateColor when it is not.
        /// </summary>
        private void SetupAmenityIcon(ImageView icon, OfferAmenityViewModel viewModel)
        {
            if (viewModel == null || viewModel.IsNoInfo)
            {
                icon.Visibility = ViewStates.Gone;
            }
            else
            {
                icon.Visibility = ViewStates.Visible;
                icon.SetColorFilter(Color.ParseColor(viewModel.IsOverridenColor
                    ? viewModel.OverridenIconColor
                    : viewModel.IconStateColor));
                var resourceId =
                    icon.Context.GetResourceIdByName(viewModel.IconName, ResourceType.Drawable);
                // A drawable name that resolves to no resource sets image 0, which clears the
                // previous icon.
                icon.SetImageResource(resourceId > 0 ? resourceId : 0);
            }
        }

        private void SetupExpandedAmenities(ViewGroup amenityLayout, OfferAmenityViewModel viewModel)
        {
            // Returns early when a holder has no such block, so a missing block is skipped rather
            // than dereferenced.
            if (amenityLayout == null)
                return;
            if (viewModel == null || viewModel.IsNoInfo)
            {
                amenityLayout.Visibility = ViewStates.Gone;
                return;
            }

            amenityLayout.Visibility = ViewStates.Visible;
            var icon = amenityLayout.FindViewById<ImageView>(Resource.Id.expandedAmenityImage);
            var title = amenityLayout.FindViewById<TextView>(Resource.Id.expandedAmenityTitle);
            var extraText = amenityLayout.FindViewById<WrapWidthTextView>(Resource.Id.expandedAmenityLabel);
            var button = amenityLayout.FindViewById<Button>(Resource.Id.expandedAmenityButton);

            SetupAmenityIcon(icon, viewModel);
            title.Text = viewModel.DescriptionTitle;
            extraText.Text = viewModel.DescriptionExtra;
            button.Text = viewModel.ButtonTitle;
            button.Visibility = UIExtentions.GetVisibilityOrGone(viewModel.ShowButton);
            // The extra text is hidden only when it is empty and the button is shown. Empty text
            // without a button still stays visible, and non-empty text is always visible.
            extraText.Visibility = string.IsNullOrEmpty(viewModel.DescriptionExtra) && viewModel.ShowButton
                ? ViewStates.Gone
                : ViewStates.Visible;

            var textColor = Color.ParseColor(viewModel.TextStateColor);
            title.SetTextColor(textColor);
            var locationTextColor = Color.ParseColor(viewModel.DescriptionTextColor);
            extraText.SetTextColor(locationTextColor);
        }

        /// <summary>
        /// The expand arrow follows the collapsed layout, so it shows only while the amenities are
        /// collapsed.
        /// </summary>
        private void SetAmenitiesExpanded(OfferDetailsSectorViewHolder viewHolder, bool expand)
        {
            viewHolder.CollapsedAmenitiesLayout.Visibility = UIExtentions.GetVisibilityOrGone(!expand);
            viewHolder.ImgExpand.Visibility = viewHolder.CollapsedAmenitiesLayout.Visibility;
            viewHolder.LayoutExpandedAmenities.Visibility = UIExtentions.GetVisibilityOrGone(expand);
        }

        /// <summary>
        /// Converts an adapter position to a row index by subtracting the banner count: with 2
        /// banners, position 5 gives row 3. ElementAtOrDefault returns null for a negative or
        /// out-of-range index instead of throwing.
        /// </summary>
        protected IOfferDetailsRow GetModel(int position) => _rows.ElementAtOrDefault(position - _headerBanners.Count);

        /// <summary>
        /// Positions past the last banner give null from ElementAtOrDefault and so return false,
        /// which sends the position on to the row lookup.
        /// </summary>
        private bool TryGetHeaderModel(int position, out object headerModel)
        {
            headerModel = null;

            if (_headerBanners.Count == 0)
                return false;

            headerModel = _headerBanners.ElementAtOrDefault(position);

            return headerModel != null;
        }

        /// <summary>
        /// These click handlers act only when the position still resolves to a sector row;
        /// otherwise the null-conditional calls do nothing.
        /// </summary>
        private void OnHighlightsClick(int position)
        {
            var itemModel = GetModel(position);
            var castedSectorModel = itemModel as SectorDetailsViewModel;
            castedSectorModel?.OnHighlightsSelected();
        }

        private void OpenFareRules(int position)
        {
            var itemModel = GetModel(position);
            var castedSectorModel = itemModel as SectorDetailsViewModel;
            castedSectorModel?.Amenities?.FareRules?.ButtonClick();
        }

        private void OpenBaggageAllowance(int position)
        {
            var itemModel = GetModel(position);
            var castedSectorModel = itemModel as SectorDetailsViewModel;
            castedSectorModel?.Amenities?.Baggage?.ButtonClick();
        }

        /// <summary>
        /// NotifyItemChanged rebinds this row so BindAmenities shows the collapsed layout for the
        /// new IsExpanded value. It is called even when no sector model was found.
        /// </summary>
        private void CollapseAmenitiesClick(int position)
        {
            var itemModel = GetModel(position);
            var castedSectorModel = itemModel as SectorDetailsViewModel;
            if (castedSectorModel != null && castedSectorModel.Amenities != null)
                castedSectorModel.Amenities.IsExpanded = false;
            NotifyItemChanged(position);
        }

        /// <summary>
        /// OnAmenityOpened is reported before the flag is set, and the row is then rebound to show
        /// the expanded blocks.
        /// </summary>
        private void ExpandAmenitiesClick(int position)
        {
            var itemModel = GetModel(position);
            var castedSectorModel = itemModel as SectorDetailsViewModel;
            if (castedSectorModel != null && castedSectorModel.Amenities != null)
            {
                castedSectorModel.Amenities.OnAmenityOpened();
                castedSectorModel.Amenities.IsExpanded = true;
            }

            NotifyItemChanged(position);
        }

        private void ShowTooltipByView(View sender, int position)
        {
            if (sender == null)
                return;

            var itemModel = GetModel(position);
            var castedSectorModel = itemModel as SectorDetailsViewModel;
            if (castedSectorModel == null)
                return;
            TextLinesToolTipViewModel model = null;
            // The tapped view's id picks the tooltip: departure day or location gives departure
            // info, arrival day or location gives arrival info, and the stops button gives the
            // stops tooltip. Any other view, or a null model, shows nothing.
            if (sender.Id == Resource.Id.txt_flight_source_day || sender.Id == Resource.Id.txt_location_flight_source)
                model = castedSectorModel.DepartureLocationInfo;
            else if (sender.Id == Resource.Id.txt_flight_target_day || sender.Id == Resource.Id.txt_location_flight_target)
                model = castedSectorModel.ArrivalLocationInfo;
            else if (sender.Id == Resource.Id.btn_stops)
                model = castedSectorModel.Stops?.Tooltip;

            if (model == null)
                return;

            var tooltip = new Tooltip.Tooltip(sender, new HeaderDetailsView(sender.Context, model));
            tooltip.Show();
        }

        /// <summary>
        /// OnLayoverSelected is reported on every layover tap, before the check that decides
        /// whether a tooltip can be shown.
        /// </summary>
        private void ShowLayoverTooltip(View view, LayoverViewModel layoverModel,
            SectorDetailsViewModel sectorViewModel)
        {
            sectorViewModel.OnLayoverSelected();
            if (view == null || !(layoverModel?.CanShowTooltip ?? false))
                return;
            var tooltip = new Tooltip.Tooltip(view, new HeaderDetailsView(view.Context, layoverModel.Tooltip));
            tooltip.Show();
        }

        private void BindHeaderModel(RecyclerView.ViewHolder holder, object header)
        {
            // A holder is bound only when the banner's model type matches it; a mismatched pair is
            // left unbound.
            switch (holder)
            {
                case OfferDetailsConfidenceViewHolder confidenceViewHolder when header is ConfidenceViewModel confidenceViewModel:
                    confidenceViewHolder.Confidence.Bind(confidenceViewModel);
                    break;
                case EntryRulesBannerViewHolder entryRulesBannerViewHolder when header is EntryRulesBannerViewModel entryRulesVewModel:
                    entryRulesBannerViewHolder.EntryRulesBanner.Bind(entryRulesVewModel);
                    break;
            }
        }

        /// <summary>
        /// Forwards the change button tap to the change-leg row at this position; any other row
        /// type is ignored.
        /// </summary>
        private void OnChangeLegSelected(int position)
        {
            var itemModel = GetModel(position);
            var castedChangeItemModel = itemModel as ChangeLegViewModel;
            if (castedChangeItemModel == null)
                return;
            castedChangeItemModel?.OnChangeButtonClick();
        }
    }
}
