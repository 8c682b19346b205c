/*
 * Holds the three views of a section header row. They are looked up once when the holder is
 * created, so MySearchesAdapter's BindHeader can set their text and visibility without searching
 * again.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments.MySearches
{
    public class MySearchesHeaderViewHolder : RecyclerView.ViewHolder
    {
        public LinearLayout HeaderLayout { get; }
        public TextView HeaderTitle { get; }
        public TextView HeaderDescription { get; }

        public MySearchesHeaderViewHolder(View itemView) : base(itemView)
        {
            HeaderLayout = itemView.FindViewById<LinearLayout>(Resource.Id.main_layout);
            HeaderTitle = itemView.FindViewById<TextView>(Resource.Id.header_title);
            HeaderDescription = itemView.FindViewById<TextView>(Resource.Id.header_desc);
        }
    }
}
