/*
 * Caches the icon and label views of one location suggestion row, and passes taps on the whole row
 * to the shared click listener.
 */
using Dormevel.Mobile.Droid.AL.Adapters.Common;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Droid.AL.Utils;
using Android.Views;
using Android.Widget;

namespace Dormevel.Mobile.Droid.AL.Adapters.ViewHolders.Suggestions
{
    public class LocationViewHolder : RecyclerView.ViewHolder
    {
        internal ImageView SuggestionLocationImage;
        internal TextView SuggestionLocationLabel;

        public LocationViewHolder(View itemView, RecyclerViewClickListener clickListener) : base(itemView)
        {
            SuggestionLocationImage = itemView.FindViewById<ImageView>(Resource.Id.suggestionLocationImage);
            SuggestionLocationLabel = itemView.FindViewById<TextView>(Resource.Id.suggestionLocationLabel);

            // BindingAdapterPosition is read when the tap happens, not at construction, so a
            // recycled holder reports the row it is bound to at that moment.
            itemView.Click += (s, e) => clickListener.OnClick(itemView, BindingAdapterPosition);
        }
    }
}
