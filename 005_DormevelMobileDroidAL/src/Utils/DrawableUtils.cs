using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    /// <summary>
    /// Utilities that provides methods for easy work with Android drawable items.
    /// </summary>
    public static class DrawableUtils
    {
        /// <summary>
        /// Get a GradientDrawable with rounded corners.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="cornerRadius">Radius of the corners, in dp.</param>
        /// <param name="strokeColor">The color of the stroke drawn along the shape's edge.</param>
        /// <param name="borderWidth">Width of the stroke, in dp.</param>
        /// <returns>Andtoid drawable object.</returns>
        public static Drawable GetBorderedRoundedRect(Context context, Color strokeColor,
            int cornerRadius = 4, int borderWidth = 1)
        {
            var gradientDrawable = new GradientDrawable();
            // drawable ignores density of the device so it require it to be converted to px
            gradientDrawable.SetCornerRadius(context.ConvertDpToPx(cornerRadius));
            gradientDrawable.SetShape(ShapeType.Rectangle);
            // drawable ignores density of the device so it require it to be converted to px
            gradientDrawable.SetStroke(context.ConvertDpToPx(borderWidth), strokeColor);
            return gradientDrawable;
        }

        public static void SetColorFilterCompatAtop(this Drawable drawable, Color color)
        {
            // From API 29 (Q) the BlendModeColorFilter form is used; earlier versions use the
            // older PorterDuff form.
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Q)
            {
                drawable.SetColorFilter(new BlendModeColorFilter(color, BlendMode.SrcAtop));
            }
            else
            {
                drawable.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
            }
        }

        public static void SetColorFilterCompatIn(this Drawable drawable, Color color)
        {
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Q)
            {
                drawable.SetColorFilter(new BlendModeColorFilter(color, BlendMode.SrcIn));
            }
            else
            {
                drawable.SetColorFilter(color, PorterDuff.Mode.SrcIn);
            }
        }

        public static void SetColorFilterCompatMultiply(this Drawable drawable, Color color)
        {
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Q)
            {
                drawable.SetColorFilter(new BlendModeColorFilter(color, BlendMode.Multiply));
            }
            else
            {
                drawable.SetColorFilter(color, PorterDuff.Mode.Multiply);
            }
        }
    }
}
