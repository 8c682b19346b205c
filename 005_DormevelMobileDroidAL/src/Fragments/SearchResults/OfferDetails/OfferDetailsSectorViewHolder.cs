/*
 * Caches the views of one flight-sector card in the offer-details list: a header with carrier,
 * flight and cabin; a middle part with departure and arrival codes, times, a stops line, and
 * duration and distance; and an amenities part. The amenities part has a collapsed icon row and an
 * expanded set of blocks. The constructor forwards taps to callbacks, each given the holder's
 * layout position read at tap time. It does not toggle expansion, fill text or show tooltips
 * itself, and adds 20 dp side margins on large screens.
 */
using System;
using Style = Android.Resource.Style;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using Dormevel.Mobile.Core.AL;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails;
using Dormevel.Mobile.Droid.AL.Listeners;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Google.Android.Flexbox;
using Dormevel.Mobile.Droid.AL.Adapters;
using Dormevel.Mobile.Droid.AL.Utils;
using Microsoft.AppCenter.Crashes;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails
{
    public class OfferDetailsSectorViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Header group: airline logo image or text, flight number, operated-by, fare basis, cabin
        /// divider and type, and transport type.
        /// </summary>
        public ConstraintLayout LayoutHeader;
        public ImageView ImgFlightLogo;
        public TextView TxtFlightLogo;
        public TextView TxtFlightNumber;
        public TextView TxtFlightOperatedBy;
        public TextView TxtFareBasis;
        public TextView TxtCabinDivider;
        public TextView TxtCabinType;
        public TextView TxtTransportType;

        public View ViewDivider1;

        /// <summary>
        /// Middle group: departure and arrival code, time and date, with info buttons and an
        /// arrival plus-days label.
        /// </summary>
        public ConstraintLayout LayoutMiddle;
        public TextView TxtDepCode;
        public ImageButton BtnDepInfo;
        public TextView TxtDepTime;
        public TextView TxtDepDate;
        public TextView TxtArrCode;
        public ImageButton BtnArrInfo;
        public TextView TxtArrTime;
        public TextView TxtArrPlusDays;
        public TextView TxtArrDate;
        /// <summary>
        /// Stops visualisation: a frame holding a gray line and a container for stop dots, with
        /// duration, stops button, distance and plane icon nearby.
        /// </summary>
        public FrameLayout ViewFlightStopsLine;
        public View ViewGrayLine;
        public LinearLayout ViewFlightStopsDotsContainer;
        public TextView TxtFlightDuration;
        public Button BtnStops;
        public TextView TxtFlightDistance;
        public ImageView ImgPlane;

        public View ViewDivider2;

        /// <summary>
        /// Amenities group: layover row and line, plus a FlexboxLayout of highlights that wraps its
        /// children.
        /// </summary>
        public ConstraintLayout LayoutAmenities;
        public LinearLayout LayoutLayover;
        public View LayoverLine;
        public FlexboxLayout HighlightsContainer;

        /// <summary>
        /// Collapsed state shows one icon per amenity kind in a single row.
        /// </summary>
        public LinearLayout CollapsedAmenitiesLayout;
        public ImageView ImgCollapsedAmenityAircraft;
        public ImageView ImgCollapsedAmenityBaggage;
        public ImageView ImgCollapsedAmenitySeat;
        public ImageView ImgCollapsedAmenityMeal;
        public ImageView ImgCollapsedAmenityPower;
        public ImageView ImgCollapsedAmenityWifi;
        public ImageView ImgCollapsedAmenityEntertainment;

        /// <summary>
        /// Expanded state has one block per amenity kind plus a fare-rules block. The baggage and
        /// fare-rules blocks each must contain a chevronButton child, or the constructor fails on
        /// the lookup.
        /// </summary>
        public ConstraintLayout LayoutExpandedAmenities;
        public ConstraintLayout AmenitiesCarryonBlock;
        public ConstraintLayout AmenitiesBaggageBlock;
        public ConstraintLayout AmenitiesAircraftBlock;
        public ConstraintLayout AmenitiesSeatBlock;
        public ConstraintLayout AmenitiesMealBlock;
        public ConstraintLayout AmenitiesPowerBlock;
        public ConstraintLayout AmenitiesWifiBlock;
        public ConstraintLayout AmenitiesEntertainmentBlock;
        public ConstraintLayout AmenitiesFareRulesBlock;

        /// <summary>
        /// Expand and collapse icons are only cached here; no handler is attached to them in this
        /// constructor.
        /// </summary>
        public ImageView ImgCollapse;
        public ImageView ImgExpand;

        /// <summary>
        /// Every callback may be null and is then skipped. Each receives LayoutPosition at tap
        /// time, so recycled holders report their current row; the tooltip handler also gets the
        /// tapped view.
        /// </summary>
        public OfferDetailsSectorViewHolder(View itemView, bool largeScreen, Action<int> highlihtsClick, Action<int> openFareRulesClick, Action<int> openBaggageAllowanceClick, Action<int> expandAtion, Action<int> collapseAtion, Action<View, int> toolTipViewHandler) : base(itemView)
        {
            LayoutHeader = itemView.FindViewById<ConstraintLayout>(Resource.Id.lay_direct_flight_header13);
            ImgFlightLogo = itemView.FindViewById<ImageView>(Resource.Id.img_flight_logo);
            TxtFlightLogo = itemView.FindViewById<TextView>(Resource.Id.txt_flight_logo);
            TxtFlightNumber = itemView.FindViewById<TextView>(Resource.Id.txt_flight_number);
            TxtFlightOperatedBy = itemView.FindViewById<TextView>(Resource.Id.txt_flight_operated_by);
            TxtFareBasis = itemView.FindViewById<TextView>(Resource.Id.txt_fare_basis);
            TxtCabinDivider = itemView.FindViewById<TextView>(Resource.Id.txt_flight_class_divider);
            TxtCabinType = itemView.FindViewById<TextView>(Resource.Id.txt_flight_class_type);
            TxtTransportType = itemView.FindViewById<TextView>(Resource.Id.txtTransportType);
            ViewDivider1 = itemView.FindViewById<View>(Resource.Id.divider_1);

            LayoutMiddle = itemView.FindViewById<ConstraintLayout>(Resource.Id.lay_direct_flight_center);
            TxtDepCode = itemView.FindViewById<TextView>(Resource.Id.txt_location_flight_source);
            BtnDepInfo = itemView.FindViewById<ImageButton>(Resource.Id.btn_dep_info);
            TxtDepTime = itemView.FindViewById<TextView>(Resource.Id.txt_flight_source_time);
            TxtDepDate = itemView.FindViewById<TextView>(Resource.Id.txt_flight_source_day);
            TxtArrCode = itemView.FindViewById<TextView>(Resource.Id.txt_location_flight_target);
            BtnArrInfo = itemView.FindViewById<ImageButton>(Resource.Id.btn_arr_info);
            TxtArrTime = itemView.FindViewById<TextView>(Resource.Id.txt_flight_target_time);
            TxtArrPlusDays = itemView.FindViewById<TextView>(Resource.Id.txt_flight_target_days);
            TxtArrDate = itemView.FindViewById<TextView>(Resource.Id.txt_flight_target_day);
            ViewFlightStopsLine = itemView.FindViewById<FrameLayout>(Resource.Id.view_flight_stops_line);
            ViewGrayLine = itemView.FindViewById<View>(Resource.Id.view_gray_line);
            ViewFlightStopsDotsContainer = itemView.FindViewById<LinearLayout>(Resource.Id.view_flight_stops_dots_container);
            TxtFlightDuration = itemView.FindViewById<TextView>(Resource.Id.txt_flight_duration_stops);
            BtnStops = itemView.FindViewById<Button>(Resource.Id.btn_stops);            
            TxtFlightDistance = itemView.FindViewById<TextView>(Resource.Id.txt_flight_total_miles);
            ImgPlane = itemView.FindViewById<ImageView>(Resource.Id.img_plane);

            ViewDivider2 = itemView.FindViewById<View>(Resource.Id.divider_2);

            LayoutAmenities = itemView.FindViewById<ConstraintLayout>(Resource.Id.lay_direct_flight_amenities);
            LayoutLayover = itemView.FindViewById<LinearLayout>(Resource.Id.lay_layover);
            LayoverLine = itemView.FindViewById(Resource.Id.layoverLine);
            HighlightsContainer = itemView.FindViewById<FlexboxLayout>(Resource.Id.hightLightsContainer);

            CollapsedAmenitiesLayout = itemView.FindViewById<LinearLayout>(Resource.Id.collapsed_layout);
            ImgCollapsedAmenityAircraft = itemView.FindViewById<ImageView>(Resource.Id.img_aircraft);
            ImgCollapsedAmenityBaggage = itemView.FindViewById<ImageView>(Resource.Id.img_baggage);
            ImgCollapsedAmenitySeat = itemView.FindViewById<ImageView>(Resource.Id.img_seat);
            ImgCollapsedAmenityMeal = itemView.FindViewById<ImageView>(Resource.Id.img_meal);
            ImgCollapsedAmenityPower = itemView.FindViewById<ImageView>(Resource.Id.img_power);
            ImgCollapsedAmenityWifi = itemView.FindViewById<ImageView>(Resource.Id.img_wifi);
            ImgCollapsedAmenityEntertainment = itemView.FindViewById<ImageView>(Resource.Id.img_entertainment);
            ImgExpand = itemView.FindViewById<ImageView>(Resource.Id.img_expand);
            ImgCollapse = itemView.FindViewById<ImageView>(Resource.Id.img_collapse);

            LayoutExpandedAmenities = itemView.FindViewById<ConstraintLayout>(Resource.Id.expanded_layout);
            AmenitiesCarryonBlock = itemView.FindViewById<ConstraintLayout>(Resource.Id.carryon_block);
            AmenitiesBaggageBlock = itemView.FindViewById<ConstraintLayout>(Resource.Id.baggage_block);
            AmenitiesAircraftBlock = itemView.FindViewById<ConstraintLayout>(Resource.Id.aircraft_block);
            AmenitiesSeatBlock = itemView.FindViewById<ConstraintLayout>(Resource.Id.seat_block);
            AmenitiesMealBlock = itemView.FindViewById<ConstraintLayout>(Resource.Id.meal_block);
            AmenitiesPowerBlock = itemView.FindViewById<ConstraintLayout>(Resource.Id.power_block);
            AmenitiesWifiBlock = itemView.FindViewById<ConstraintLayout>(Resource.Id.wifi_block);
            AmenitiesEntertainmentBlock = itemView.FindViewById<ConstraintLayout>(Resource.Id.entertainment_block);
            AmenitiesFareRulesBlock = itemView.FindViewById<ConstraintLayout>(Resource.Id.faeRule_block);

            // Tapping the collapsed row reports "expand" and tapping the expanded layout reports
            // "collapse"; the receiver must switch visibility and rebind.
            CollapsedAmenitiesLayout.Click += (sender, e) => expandAtion?.Invoke(LayoutPosition);
            LayoutExpandedAmenities.Click += (sender, e) => collapseAtion?.Invoke(LayoutPosition);
            HighlightsContainer.Click += (s, e) => highlihtsClick?.Invoke(LayoutPosition);
            // The baggage chevron goes through SingleClickListener, while the fare-rules chevron
            // uses a plain Click event.
            AmenitiesBaggageBlock.FindViewById(Resource.Id.chevronButton).SetOnClickListener(new SingleClickListener(() => openBaggageAllowanceClick?.Invoke(LayoutPosition)));
            AmenitiesFareRulesBlock.FindViewById(Resource.Id.chevronButton).Click += (s, e) => openFareRulesClick?.Invoke(LayoutPosition);

            // Large screens get 20 dp left and right margins, converted to pixels and truncated.
            // The cast requires RecyclerView.LayoutParams on the item.
            if (largeScreen)
            {
                    float standartMarginSize = TypedValue.ApplyDimension(ComplexUnitType.Dip, 20, itemView.Context.Resources.DisplayMetrics);
                    var itemLayoutParams = (RecyclerView.LayoutParams)itemView.LayoutParameters;
                    itemLayoutParams.SetMargins((int)standartMarginSize, 0, (int)standartMarginSize, 0);
                    itemView.LayoutParameters = itemLayoutParams;
                
            }

            // Five views share one tooltip handler. The sender is passed so the handler can tell
            // which view was tapped and anchor the tooltip to it.
            TxtArrCode.Click += (s, e) => toolTipViewHandler?.Invoke(s as View, LayoutPosition);
            TxtDepCode.Click += (s, e) => toolTipViewHandler?.Invoke(s as View, LayoutPosition);            
            BtnStops.Click += (s, e) => toolTipViewHandler?.Invoke(s as View, LayoutPosition);            
            BtnDepInfo.Click += (s, e) => toolTipViewHandler?.Invoke(s as View, LayoutPosition);            
            BtnArrInfo.Click += (s, e) => toolTipViewHandler?.Invoke(s as View, LayoutPosition);
        }
    }
}
