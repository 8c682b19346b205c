/*
 * Puts text on the system clipboard as a labelled plain-text clip. Any failure in getting the
 * service or setting the clip makes it return false instead of throwing.
 */
using Android.Content;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public static class ClipboardUtils
    {
        public static bool AddPlainText(Context context, string label, string text)
        {
            try
            {
                var clipboard = (ClipboardManager)context.GetSystemService(Context.ClipboardService);
                var clip = ClipData.NewPlainText(label, text);
                clipboard.PrimaryClip = clip;
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
