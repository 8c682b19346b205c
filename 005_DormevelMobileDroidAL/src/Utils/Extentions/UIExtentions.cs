/*
 * View helpers: mapping a bool to a visibility state, replacing a background with a rounded
 * GradientDrawable, preset auto-size text, a toast showing the full text when a truncated TextView
 * is tapped, and outline clipping only where the API supports it.
 */
using System;
using Android.Animation;
using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;
using Android.Widget;
using AndroidX.Core.Widget;
using Color = Android.Graphics.Color;

namespace Dormevel.Mobile.Droid.AL.Utils.Extentions
{
    public static class UIExtentions
    {
        /// <summary>
        /// Gone frees the view's layout space when it is hidden.
        /// </summary>
        public static ViewStates GetVisibilityOrGone(this bool visible)
        {
            return visible ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Invisible keeps the view's layout space while it is hidden.
        /// </summary>
        public static ViewStates GetVisibility(this bool visible)
        {
            return visible ? ViewStates.Visible : ViewStates.Invisible;
        }

        /// <param name="view">layout to be rounded</param>
        /// <param name="radius">if this parameter is omitted, the default would be full roundness(height/2)</param>
        public static void RoundButtonCorners(this LinearLayout view, float radius = 0f)
        {
            if (view == null)
                return;

            // Only a plain ColorDrawable background is converted, keeping its color; any other
            // background is left unchanged.
            if (view.Background is ColorDrawable)
            {
                var color = (view.Background as ColorDrawable).Color;
                GradientDrawable gDrawable = new GradientDrawable();
                gDrawable.SetColor(color);
                // A radius of 0 uses half of LayoutParameters.Height with integer division, so a
                // fixed height of 97 px gives a radius of 48; any other radius is used as given.
                gDrawable.SetCornerRadius(Equals(0f, radius) ? view.LayoutParameters.Height / 2 : radius);
                view.Background = gDrawable;
            }
        }

        /// <param name="view">layout to be rounded</param>
        /// <param name="color">overrides the layout color</param>
        /// <param name="radius">if this parameter is omitted, the default would be full roundness(height/2)</param>
        public static void RoundButtonCorners(this LinearLayout view, Color color, float radius = 0f)
        {
            if (view == null)
                return;

            // The view's current background is ignored and replaced by a drawable in the given
            // color.
            var gDrawable = new GradientDrawable();
            gDrawable.SetColor(color);
            gDrawable.SetCornerRadius(Equals(0f, radius) ? view.LayoutParameters.Height / 2 : radius);
            view.Background = gDrawable;
        }

        /// <param name="view">button to be rounded</param>
        /// <param name="color">overrides the button color</param>
        /// <param name="radius">if this parameter is omitted, the default would be full roundness(height/2)</param>
        public static void RoundButtonCorners(this Android.Widget.Button view, Color color, float radius = 0f)
        {
            if (view == null)
                return;

            var gDrawable = new GradientDrawable();
            gDrawable.SetColor(color);
            gDrawable.SetCornerRadius(Equals(0f, radius) ? view.LayoutParameters.Height / 2 : radius);
            view.Background = gDrawable;
        }

        public static void SetAutoScale(this TextView textView, params int[] fontScales)
        {
            // The preset sizes are read as sp, and the text auto-sizes uniformly among them.
            TextViewCompat.SetAutoSizeTextTypeUniformWithPresetSizes(textView, fontScales, (int)ComplexUnitType.Sp);
        }

        public static void SetToolTipIfTruncated(this TextView textView)
        {
            // Unsubscribing before subscribing leaves exactly one handler, however many times this
            // is called.
            textView.Click -= ShowTooltipIfTruncated;
            textView.Click += ShowTooltipIfTruncated;
        }



        /// <summary>
        /// Only the last line is checked for ellipsis. A view not laid out yet, with a null Layout,
        /// counts as not truncated.
        /// </summary>
        public static bool IsTextViewElipsized(this TextView textView)
        {
            var layout = textView.Layout;
            if (layout == null)
                return false;

            var lines = layout.LineCount;
            if (lines <= 0)
                return false;

            var ellipsisCount = layout.GetEllipsisCount(lines - 1);
            return ellipsisCount > 0;
        }

        static void ShowTooltipIfTruncated(object sender, EventArgs e)
        {
            var textView = sender as TextView;
            if (textView == null)
                return;

            if (textView.IsTextViewElipsized())
            {
                // Application.Context must be the App class, which supplies the current activity
                // for the toast.
                var activity = ((App)Application.Context).CurrentActivity;
                AlertUtils.ShowToast(activity, textView.Text, GravityFlags.Center, ToastLength.Long);
            }
        }

        /// <summary>
        /// Pre-Lollipop doesn't support outline clipping.
        /// </summary>
        public static void SetClipToOutline(this View view, bool value)
        {
            // ClipToOutline is available only from API 21; on older versions the call does
            // nothing.
            if (int.Parse(Build.VERSION.Sdk) >= 21)
                view.ClipToOutline = value;
        }
    }
}
