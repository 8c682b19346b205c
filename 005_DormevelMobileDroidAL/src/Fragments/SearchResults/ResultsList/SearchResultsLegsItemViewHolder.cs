using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList
{
    /// <summary>
    /// Holds the views of one leg row (departure and arrival codes and times, duration, stops,
    /// airline logo and the layover warning icons). The views are looked up once here.
    /// </summary>
    public class SearchResultsLegsItemViewHolder : RecyclerView.ViewHolder
    {
        public TextView DepartureCode { get; }
        public TextView ArrivalCode { get; }
        public TextView DepartureTime { get; }
        public TextView DepartureAmPm { get; }
        public TextView ArrivalTime { get; }
        public TextView ArrivalAmPm { get; }
        public TextView ArrivalNextDay { get; }
        public TextView StopsCount { get; }
        public TextView FlightDuration { get; }
        public TextView TxtDepartureAlt { get; }
        public TextView TxtArrivalAlt { get; }
        public TextView TxtAirlineCode { get; }
        public ImageView AirlineLogo { get; }
        public ImageView ImgAirportChange { get; }
        public ImageView ImgOvernight { get; }
        public ImageView ImgTightConnection { get; }
        public LinearLayout StopsDotsContainer { get; }

        /// <summary>
        /// onClick gets the row's layout position at tap time; with null the row handles no taps
        /// itself.
        /// </summary>
        public SearchResultsLegsItemViewHolder(View itemView, Action<int> onClick) : base(itemView)
        {
            DepartureCode = itemView.FindViewById<TextView>(Resource.Id.txtDepartureCode);
            ArrivalCode = itemView.FindViewById<TextView>(Resource.Id.txtArrivalCode);
            DepartureTime = itemView.FindViewById<TextView>(Resource.Id.txtDepartureTime);
            DepartureAmPm = itemView.FindViewById<TextView>(Resource.Id.txtDepartureAmPm);
            ArrivalTime = itemView.FindViewById<TextView>(Resource.Id.txtArrivalTime);
            ArrivalAmPm = itemView.FindViewById<TextView>(Resource.Id.txtArrivalAmPm);
            ArrivalNextDay = itemView.FindViewById<TextView>(Resource.Id.txtArrivalNextDay);
            StopsCount = itemView.FindViewById<TextView>(Resource.Id.txtStopsCount);
            FlightDuration = itemView.FindViewById<TextView>(Resource.Id.txtFlightDuration);
            TxtDepartureAlt = itemView.FindViewById<TextView>(Resource.Id.txtDepartureAlt);
            TxtArrivalAlt = itemView.FindViewById<TextView>(Resource.Id.txtArrivalAlt);
            TxtAirlineCode = itemView.FindViewById<TextView>(Resource.Id.txtAirlineCode);
            AirlineLogo = itemView.FindViewById<ImageView>(Resource.Id.imgAirlineIcon);
            ImgAirportChange = itemView.FindViewById<ImageView>(Resource.Id.imgAirportChange);
            ImgOvernight = itemView.FindViewById<ImageView>(Resource.Id.imgOvernight);
            ImgTightConnection = itemView.FindViewById<ImageView>(Resource.Id.imgTightConnection);
            StopsDotsContainer = itemView.FindViewById<LinearLayout>(Resource.Id.legStopsDotsContainer);

            if (onClick != null)
                itemView.Click += (s, e) => onClick(LayoutPosition);
        }

        /// <summary>
        /// Greys the row out: every text gets the given colour and every image the filter, which
        /// stays until the row is decolorized again.
        /// </summary>
        public void DecolorizeWith(Color textColor, ColorFilter imageFilter)
        {
            foreach (var textView in new[] { DepartureCode, ArrivalCode, DepartureTime, DepartureAmPm, ArrivalTime,
                         ArrivalAmPm, ArrivalNextDay, StopsCount, FlightDuration, TxtDepartureAlt, TxtArrivalAlt, TxtAirlineCode })
            {
                textView.SetTextColor(textColor);
            }

            foreach (var imageView in new[] { AirlineLogo, ImgAirportChange, ImgOvernight, ImgTightConnection })
            {
                imageView.SetColorFilter(imageFilter);
            }
        }
    }
}
