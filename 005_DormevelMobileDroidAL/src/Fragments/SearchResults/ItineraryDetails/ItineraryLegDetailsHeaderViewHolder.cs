/*
 * Holds a leg header row's views. Taps on the row and on its change button call the HeaderClick
 * and ChangeButtonClick actions, which the adapter sets on each bind.
 */
using System;
using Android.Widget;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ItineraryDetails
{
    public class ItineraryLegDetailsHeaderViewHolder : RecyclerView.ViewHolder
    {
        public ImageView ArrowImage { get; set; }
        public TextView Title { get; set; }
        public TextView DepartureDate { get; set; }
        public TextView ChangeButton { get; set; }
        /// <summary>
        /// Null until bound; taps are ignored while it is unset.
        /// </summary>
        public Action ChangeButtonClick { get; set; }
        public Action HeaderClick { get; set; }

        public ItineraryLegDetailsHeaderViewHolder(View itemView) : base(itemView)
        {
            ArrowImage = itemView.FindViewById<ImageView>(Resource.Id.arrowImageView);
            Title = itemView.FindViewById<TextView>(Resource.Id.txtTitle);
            DepartureDate = itemView.FindViewById<TextView>(Resource.Id.txtDepartureDate);
            ChangeButton = itemView.FindViewById<TextView>(Resource.Id.btnChange);
            // Subscribed once per holder; rebinding only swaps the actions, so handlers never pile
            // up on recycled views.
            itemView.Click += ItemView_Click;
            ChangeButton.Click += ChangeButton_Click;
        }

        private void ChangeButton_Click(object sender, EventArgs e)
        {
            ChangeButtonClick?.Invoke();
        }

        private void ItemView_Click(object sender, EventArgs e)
        {
            HeaderClick?.Invoke();
        }
    }
}
