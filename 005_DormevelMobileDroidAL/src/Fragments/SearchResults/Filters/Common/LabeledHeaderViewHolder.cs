/*
 * Holder for a filter group header row. It finds the tv_label TextView once, and adapters set its
 * Text when binding a header.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Common
{
    public class LabeledHeaderViewHolder : RecyclerView.ViewHolder
    {
        public TextView Title { get; set; }

        public LabeledHeaderViewHolder(View itemView) : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.tv_label);
        }
    }
}
