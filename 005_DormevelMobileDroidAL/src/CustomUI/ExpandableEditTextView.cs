/*
 * Shows a title with an arrow that toggles an EditText between shown and hidden. Tapping the title
 * or arrow flips Expanded, shows or hides the field along with the keyboard, rotates the arrow,
 * and raises OnExpand. Bind sets the state directly without animation or events. Touches on the
 * field keep the parent from intercepting them until the finger lifts.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using static Android.Widget.EditText;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    [Register("Dormevel.Mobile.Droid.AL.CustomUI.ExpandableEditTextView")]
    public class ExpandableEditTextView : ConstraintLayout, View.IOnTouchListener
    {
        public event EventHandler OnExpand;

        private Activity _activity;

        private TextView Title { get; set; }
        private EditText EditText { get; set; }
        private ImageView ArrowImage { get; set; }

        public bool Expanded { get; private set; }

        public string Text => EditText.Text.ToString();
        /// <summary>
        /// Resolves the current activity from the App on first use and caches it for later keyboard
        /// hiding.
        /// </summary>
        private Android.App.Activity Activity => _activity ?? (_activity = ((App)Android.App.Application.Context).CurrentActivity);


        public ExpandableEditTextView(Context context) : base(context) { Init(); }
        public ExpandableEditTextView(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }
        public ExpandableEditTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Init(); }

        public void Bind(string title, bool expanded)
        {
            Title.Text = title;
            // Sets Expanded and the field's visibility together; the arrow is not rotated here.
            EditText.Visibility = (Expanded = expanded).GetVisibilityOrGone();
        }

        private void Init()
        {
            Inflate(Context, Resource.Layout.AL_expandable_editText_layout, this);

            Title = FindViewById<TextView>(Resource.Id.title);
            EditText = FindViewById<EditText>(Resource.Id.editText);
            ArrowImage = FindViewById<ImageView>(Resource.Id.arrowImage);

            EditText.FocusChange += EditText_FocusChange;
            EditText.SetOnTouchListener(this);

            ArrowImage.Click += OnClick;
            Title.Click += OnClick;
        }

        /// <summary>
        /// Losing focus hides the keyboard, using the activity current at that moment rather than
        /// the cached one.
        /// </summary>
        private void EditText_FocusChange(object sender, FocusChangeEventArgs e)
        {
            if (!e.HasFocus)
                KeyboardUtils.HideKeyboard(((App)Android.App.Application.Context).CurrentActivity);
        }

        private void OnClick(object sender, EventArgs e)
        {
            // Branches on the state before the toggle below; collapsing clears focus before hiding
            // so the keyboard goes away with the field.
            if (Expanded)
            {
                EditText.ClearFocus();
                EditText.Visibility = ViewStates.Gone;

                KeyboardUtils.HideKeyboard(Activity);
            }
            else
            {
                EditText.Visibility = ViewStates.Visible;

                EditText.RequestFocus();
                KeyboardUtils.ShowKeyboard(Context, EditText);
            }

            // Passes the old state: a collapse animates the arrow 90 to 0 degrees, an expand 0 to
            // 90.
            RotateImage(ArrowImage, Expanded);

            Expanded = !Expanded;
            // Raised after Expanded is flipped, so handlers see the new state.
            OnExpand?.Invoke(this, EventArgs.Empty);
        }

        private void RotateImage(ImageView image, bool expanded)
        {
            // The turn comes from the animation, not the Rotation property, so any set rotation is
            // cleared first.
            image.Rotation = 0;

            var fromDegrees = expanded ? 90 : 0;
            var toDegrees = expanded ? 0 : 90;

            RotateAnimation rotate = new RotateAnimation(fromDegrees, toDegrees, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f);
            rotate.Duration = 250;
            rotate.Interpolator = new LinearInterpolator();
            // FillAfter keeps the arrow at its end angle after the 250 ms animation.
            rotate.FillAfter = true;

            image.StartAnimation(rotate);
        }

        /// <summary>
        /// While a finger is on the field, the parent may not intercept the touch, so the field can
        /// scroll its own text; Up lifts the block again.
        /// </summary>
        public bool OnTouch(View view, MotionEvent e)
        {
            if (view.Id == Resource.Id.editText)
            {
                view.Parent.RequestDisallowInterceptTouchEvent(true);
                switch (e.Action & MotionEventActions.Mask)
                {
                    case MotionEventActions.Up:
                        view.Parent.RequestDisallowInterceptTouchEvent(false);
                        break;
                }
            }
            // Returning false lets the EditText still handle the touch normally.
            return false;
        }
    }
}
