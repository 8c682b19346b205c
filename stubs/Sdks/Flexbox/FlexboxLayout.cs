// Stand-in for Google's FlexboxLayout (Google.Android.Flexbox): a view group that holds its child views in order.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Google.Android.Flexbox
{
	public class FlexboxLayout : ViewGroup
	{
		public FlexboxLayout(Context context) : base(context)
		{
		}

		public FlexboxLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}
}
