/*
 * Resolves a color resource to a Color. Before API 23 (M) it uses Resources.GetColor, and from M
 * on it uses ContextCompat.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using AndroidX.Core.Content;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public static class ColorUtils
    {
        public static Color GetColorFromResources(Context context, int resourceId)
        {
            if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.M)
                return context.Resources.GetColor(resourceId);

            return new Color(ContextCompat.GetColor(context, resourceId));
        }
    }
}
