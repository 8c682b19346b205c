/*
 * LinearSmoothScroller whose vertical snap preference is chosen by the caller at construction.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    /// <summary>
    /// Scroller with custom scroll options for <see cref="AndroidX.RecyclerView.Widget.RecyclerView"/>.
    /// </summary>
    public class SmoothScroller : LinearSmoothScroller
    {
        private readonly int verticalSnap;

        /// <summary>
        /// Pass LinearSmoothScroller's snap constants: -1 aligns the target to the top, 1 to the
        /// bottom, and 0 to whichever edge is nearer.
        /// </summary>
        public SmoothScroller(Context context, int verticalSnap) : base(context)
        {
            this.verticalSnap = verticalSnap;
        }

        protected override int VerticalSnapPreference => verticalSnap;
    }
}
