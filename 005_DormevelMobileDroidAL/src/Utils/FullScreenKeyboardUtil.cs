/*
 * While enabled, it keeps a content view's bottom padding equal to the gap the soft keyboard
 * leaves below the window's visible frame. It recomputes on every global layout of the activity's
 * decor view. Enable and Disable add and remove the same listener instance, so each Enable needs a
 * matching Disable.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public class FullScreenKeyboardUtil : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private readonly View _decorView;
        private readonly View _contentView;

        public FullScreenKeyboardUtil(Activity act, View contentView)
        {
            _decorView = act.Window.DecorView;
            _contentView = contentView;
        }

        public void Enable()
        {
            _decorView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        public void Disable()
        {
            _decorView.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
        }

        public void OnGlobalLayout()
        {
            Rect r = new Rect();
            _decorView.GetWindowVisibleDisplayFrame(r);

            int screenHeight = _decorView.Context.Resources.DisplayMetrics.HeightPixels;
            // For example, a screen height of 2000 and a visible bottom of 1200 give padding 800.
            // Any nonzero gap is treated as an open keyboard.
            int keyboardHeight = screenHeight - r.Bottom;

            if (keyboardHeight != 0)
            {
                // keyboard is opened
                if (_contentView.PaddingBottom != keyboardHeight)
                {
                    _contentView.SetPadding(0, 0, 0, keyboardHeight);
                }
            }
            else
            {
                // keyboard is closed
                if (_contentView.PaddingBottom != 0)
                {
                    _contentView.SetPadding(0, 0, 0, 0);
                }
            }
        }
    }
}
