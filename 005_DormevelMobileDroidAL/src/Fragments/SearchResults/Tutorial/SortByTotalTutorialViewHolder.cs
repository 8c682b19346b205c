/*
 * Holds the views of a sort-by-total tutorial row: the sort image, the new label, the description
 * and the container, each found once by id when the holder is created.
 */
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Droid.AL.Adapters.Common;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Tutorial
{
    public class SortByTotalTutorialViewHolder : RecyclerView.ViewHolder
    {
        public TextView NewText { get; set; }
        public TextView Description { get; set; }
        public ImageView SortImage { get; set; }
        public ConstraintLayout Container { get; set; }

        /// <summary>
        /// FindViewById returns null for an id the row lacks, so the inflated layout must contain
        /// all four.
        /// </summary>
        public SortByTotalTutorialViewHolder(View itemView) : base(itemView)
        {
            SortImage = itemView.FindViewById<ImageView>(Resource.Id.img_sort);
            NewText = itemView.FindViewById<TextView>(Resource.Id.txt_new);
            Description = itemView.FindViewById<TextView>(Resource.Id.txt_tutorial_description);
            Container = itemView.FindViewById<ConstraintLayout>(Resource.Id.tutorial_container);
        }
    }
}
