/*
 * A clickable span that runs the given callback with the tapped view, and draws its text in the
 * shared blue colour with no underline instead of the default link style.
 */
using System;
using Android.Text.Style;
using Android.Views;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    using Android.Text;
    using Android.Graphics;
    using Core;

    class CustomClickableSpan : ClickableSpan
    {
        readonly Action<View> _action;

        public CustomClickableSpan(Action<View> action) => _action = action;

        public override void OnClick(View widget) => _action?.Invoke(widget);

        public override void UpdateDrawState(TextPaint ds)
        {
            base.UpdateDrawState(ds);
            ds.Color = Color.ParseColor(GlobalConstants.Color.Blue);
            ds.UnderlineText = false;
        }
    }
}
