/*
 * Recycler view holder for the entry-rules banner. EntryRulesBanner is the item view cast with as,
 * so it is null when the item view is another type.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Droid.AL.CustomUI;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.Widgets
{
    public class EntryRulesBannerViewHolder : RecyclerView.ViewHolder
    {
        public EntryRulesBannerView EntryRulesBanner => ItemView as EntryRulesBannerView;

        public EntryRulesBannerViewHolder(View itemView) : base(itemView)
        {
        }
    }
}
