/*
 * A LinearLayoutManager that refuses scrolling on both axes, so a RecyclerView using it never
 * scrolls its own content and lays items out in a plain vertical list.
 */
using Android.Content;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments.Common
{
    public class NonScrollableLinearLayoutManager : LinearLayoutManager
    {
        public NonScrollableLinearLayoutManager(Context context) : base(context)
        {

        }

        public override bool CanScrollVertically()
        {
            return false;
        }

        public override bool CanScrollHorizontally()
        {
            return false;
        }
    }
}
