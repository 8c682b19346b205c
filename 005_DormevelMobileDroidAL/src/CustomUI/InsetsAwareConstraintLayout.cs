/*
 * A ConstraintLayout, registered under a Java name so layouts can use it, that passes the window
 * insets it receives to each direct child instead of applying them to itself.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
	[Register ("com.dormevel.InsetsAwareConstraintLayout")]
	public class InsetsAwareConstraintLayout : ConstraintLayout
	{
		public InsetsAwareConstraintLayout(Context context)
			: base (context, null)
		{
		}
		public InsetsAwareConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr)
			: base(context, attrs, defStyleAttr)
		{
		}

		public InsetsAwareConstraintLayout (Context context, IAttributeSet attrs)
			: base (context, attrs, 0)
		{
		}
		public override WindowInsets OnApplyWindowInsets (WindowInsets insets)
		{
			// Each child gets the same insets object that came in, whatever earlier children did
			// with it. The base call is skipped, so this layout adds no inset padding of its own.
			for (int i = 0, count = ChildCount; i < count; i++)
				GetChildAt (i).DispatchApplyWindowInsets (insets);

			return insets;
		}
	}
}
