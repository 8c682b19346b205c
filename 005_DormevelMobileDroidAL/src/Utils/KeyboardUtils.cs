/*
 * Hides or shows the soft keyboard and reports whether the input method is accepting text. Each
 * method swallows exceptions, so failures are silent; IsActive returns false on failure.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Fragment.App;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public static class KeyboardUtils
    {
        public static void HideKeyboard(Activity activity)
        {
            try
            {
                InputMethodManager im = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
                // With no focused view, a new detached View is used, and its WindowToken is null.
                var currentView = activity?.CurrentFocus;
                if (currentView == null)
                {
                    currentView = new View(activity);
                }

                IBinder windowToken = currentView.WindowToken;
                im.HideSoftInputFromWindow(windowToken, HideSoftInputFlags.None);
            }
            catch (System.Exception)
            {
            }
        }

        public static void HideKeyboard(Fragment fragment)
        {
            try
            {
                if (fragment == null)
                    return;
                var im = (InputMethodManager)fragment.Activity.GetSystemService(Context.InputMethodService);
                // The window token comes from the root of the fragment's view hierarchy. A
                // fragment without a view throws here, and the exception is swallowed.
                var currentView = fragment.View?.RootView;
                var windowToken = currentView.WindowToken;
                im.HideSoftInputFromWindow(windowToken, HideSoftInputFlags.None);
            }
            catch (System.Exception)
            {
            }
        }

        public static void ShowKeyboard(Context context, EditText editText)
        {
            try
            {
                InputMethodManager imm = (InputMethodManager)context.GetSystemService(Context.InputMethodService);
                // ShowSoftInput only acts when editText is focused and attached to a window.
                imm.ShowSoftInput(editText, ShowFlags.Implicit);
            }
            catch
            {
                // ignored
            }
        }

        public static bool IsActive(Context context)
        {
            try
            {
                InputMethodManager imm = (InputMethodManager)context.GetSystemService(Context.InputMethodService);
                // This reports whether an input connection is active, which is not quite the same
                // as the keyboard being visible.
                return imm.IsAcceptingText;
            }
            catch
            {
                return false;
            }
        }
    }
}
