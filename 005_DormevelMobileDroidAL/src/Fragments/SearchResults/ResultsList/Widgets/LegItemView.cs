/*
 * Custom layout for one leg row. All three constructors inflate the leg cell layout directly into
 * this ConstraintLayout, so it works both when created in code and when inflated from XML with
 * attributes.
 */
using Android.Content;
using Android.Util;
using AndroidX.ConstraintLayout.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.Widgets
{
    public class LegItemView : ConstraintLayout
    {
        public LegItemView(Context context) : base(context, null)
        {
            Initialize();
        }

        public LegItemView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public LegItemView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        void Initialize()
        {
            Inflate(Context, Resource.Layout.CellSearchResultsLegItemView, this);
        }
    }
}
