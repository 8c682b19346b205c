/*
 * A RelativeLayout, registered under a Java name for layouts, that relays incoming window insets
 * to every direct child and returns them without applying them itself.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
	[Register ("com.dormevel.InsetsAwareRelativeLayout")]
	class InsetsAwareRelativeLayout : RelativeLayout
	{
		public InsetsAwareRelativeLayout(Context context)
			: base (context, null)
		{
		}
		public InsetsAwareRelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr)
			: base (context, attrs, defStyleAttr)
		{
		}

		public InsetsAwareRelativeLayout (Context context, IAttributeSet attrs)
			: base (context, attrs, 0)
		{
		}
		public override WindowInsets OnApplyWindowInsets (WindowInsets insets)
		{
			// The original insets go to each child in order, and skipping the base call leaves
			// this layout unpadded.
			for (int i = 0, count = ChildCount; i < count; i++)
				GetChildAt (i).DispatchApplyWindowInsets (insets);

			return insets;
		}
	}
}
