/*
 * Turns a RadioGroup into a horizontal row of equal-width segments with a shared background.
 * SetSegments checks its input, relabels existing buttons, adds new ones as needed, checks the
 * selected one and removes any extras. New segments are RadioButtons styled as tabs with the
 * circle indicator hidden.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    public class SegmentedControl : RadioGroup
    {
        public SegmentedControl(Context context) : base(context)
        {
            Init();
        }

        public SegmentedControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        protected SegmentedControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }

        /// <summary>
        /// Needs at least two titles and a selected index in range, otherwise throws
        /// ArgumentException. E.g. three existing buttons and titles {"A","B"}: buttons 0 and 1 are
        /// relabelled and button 2 is removed. Existing children are cast to RadioButton.
        /// </summary>
        public void SetSegments(string[] titles, int selected)
        {
            if (titles == null || titles.Length < 2)
                throw new System.ArgumentException("titles is null or length is less than 2");
            if (selected >= titles.Length || selected < 0)
                throw new System.ArgumentException("selected is invalid");

            for (int i = 0; i < titles.Length; i++)
            {
                RadioButton button;
                if (i < ChildCount)
                {
                    button = GetChildAt(i) as RadioButton;
                    button.SetText(titles[i], TextView.BufferType.Normal);
                }
                else
                {
                    button = GetNewSegment(titles[i]);
                    this.AddView(button);
                }

                if (i == selected)
                    button.Checked = true;
            }
            // Removes every child at or beyond the title count.
            RemoveUnusedButtons(titles.Length);
        }

        private void Init()
        {
            SetBackgroundResource(Resource.Drawable.segmented_control_background);
            Orientation = Orientation.Horizontal;
            SetHorizontalGravity(Android.Views.GravityFlags.Center);
        }

        private RadioButton GetNewSegment(string title)
        {
            RadioButton button = new RadioButton(Context);

            button.Gravity = Android.Views.GravityFlags.Center;

            // Width 0 with weight 1 splits the row evenly between segments; the height is a fixed
            // 32 dp.
            var layoutParams =
                new RadioGroup.LayoutParams(0, Dormevel.Mobile.Droid.AL.Utils.Extentions.ContextUtils.ConvertDpToPx(Context, 32));
            layoutParams.Weight = 1.0f;

            button.LayoutParameters = layoutParams;


            button.SetTextSize(Android.Util.ComplexUnitType.Dip, 14);

            // From API 23 the colour list is resolved against the context theme; older levels use
            // the overload without one.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
                button.SetTextColor(Resources.GetColorStateList(Resource.Color.foreground_selectable, Context.Theme));
            else
                button.SetTextColor(Resources.GetColorStateList(Resource.Color.foreground_selectable));

            // A transparent drawable replaces the radio circle so only the segment background and
            // text show.
            button.SetButtonDrawable(Resources.GetDrawable(Android.Resource.Color.Transparent, Context.Theme));
            button.SetBackgroundResource(Resource.Drawable.background_segment_selectable);

            button.SetText(title, TextView.BufferType.Normal);

            button.SetForegroundGravity(Android.Views.GravityFlags.Center);


            return button;
        }

        private void RemoveUnusedButtons(int from = 0)
        {
            // Removes from the end so the remaining indices stay valid while children are removed.
            for (int i = ChildCount - 1; i >= from; i--)
                this.RemoveViewAt(i);
        }

    }
}
