/*
 * Shows a wrap-content loading dialog with a message, an optional cancel button and two rotating
 * circle images. Setters called before OnCreate keep their values in fields, and OnCreate applies
 * them once the custom views exist. Show starts both rotations and Dismiss clears them. The cancel
 * button calls the cancel listener given to SetOnCancelListener, then dismisses.
 */
using Android.Animation;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using Dormevel.Mobile.Droid.AL.Utils.Animations;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Droid.Utils.Extentions;
using Java.Lang;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    public class LoaderDialog : AlertDialog
    {
        private ICharSequence _message;
        private IDialogInterfaceOnCancelListener _cancelAction;
        private ICharSequence _cancelTitle;
        private bool _cancelable;

        private View _customView;
        private TextView _textMessage;
        private Button _cancelButton;
        private ImageView _orangeCircle;
        private ImageView _blueCircle;
        private ImageView _bluePlane;
        private RotateAnimation _rotateAnimation;
        private RotateAnimation _rotateAnimationClockwise;

        public LoaderDialog(Context context) : base(context)
        {
        }
        public LoaderDialog(Context context, int themeResId) : base(context, themeResId)
        {
        }

        /// <summary>
        /// The base always gets the flag; if the button is not built yet the value is kept so
        /// OnCreate can apply it.
        /// </summary>
        public override void SetCancelable(bool cancelable)
        {
            base.SetCancelable(cancelable);

            if (_cancelButton != null)
            {
                _cancelButton.Visibility = cancelable.GetVisibilityOrGone();
            }
            else
            {
                _cancelable = cancelable;
            }
        }

        /// <summary>
        /// Before OnCreate the title is stored and applied later; afterwards it goes straight to
        /// the button.
        /// </summary>
        public void SetCancelButtonTitle(ICharSequence title)
        {
            if (_cancelButton != null)
            {
                _cancelButton.SetText(title, TextView.BufferType.Normal);
            }
            else
            {
                _cancelTitle = title;
            }
        }

        /// <summary>
        /// Same store-then-apply rule as the cancel title, for the message text.
        /// </summary>
        public override void SetMessage(ICharSequence message)
        {
            if (_textMessage != null)
            {
                _textMessage.SetText(message, TextView.BufferType.Normal);
            }
            else
            {
                _message = message;
            }
        }

        /// <summary>
        /// Kept as well as passed to the base so the cancel button can call it directly.
        /// </summary>
        public override void SetOnCancelListener(IDialogInterfaceOnCancelListener listener)
        {
            base.SetOnCancelListener(listener);
            _cancelAction = listener;
        }

        public override void Show()
        {
            // On the first show the base runs OnCreate, so the circle views exist before
            // StartSpinner uses them.
            base.Show();
            this.Window.SetLayout(WindowManagerLayoutParams.WrapContent, WindowManagerLayoutParams.WrapContent);
            Window.DecorView.RequestLayout();
            StartSpinner();
        }

        public override void Dismiss()
        {
            base.Dismiss();
            // Null-conditional calls cover a dismiss before the views were created.
            StopSpinner();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            _customView = LayoutInflater.Inflate(Resource.Layout.AL_loader_layout, null);
            _textMessage = _customView.FindViewById<TextView>(Resource.Id.textProgress);
            _cancelButton = _customView.FindViewById<Button>(Resource.Id.cancelButton);

            _orangeCircle = _customView.FindViewById<ImageView>(Resource.Id.orangeCircle);
            _blueCircle = _customView.FindViewById<ImageView>(Resource.Id.blueCircle);
            _bluePlane = _customView.FindViewById<ImageView>(Resource.Id.bluePlane);

            _rotateAnimation = RotateAnimationHelper.GetTurnoverAnimation();
            // The blue circle gets the variant built with the 1000 and true arguments; the orange
            // one gets the default.
            _rotateAnimationClockwise = RotateAnimationHelper.GetTurnoverAnimation(1000, true);

            // Hidden until SetCancelable(_cancelable) below shows it.
            _cancelButton.Visibility = ViewStates.Gone;
            _cancelButton.Click += CancelButtonClick;

            // The view is set before base.OnCreate so the base dialog builds its content around
            // it.
            SetView(_customView);

            // Replays values set before creation; the setters now update the views because the
            // fields above are filled.
            if (_message != null)
            {
                SetMessage(_message);
            }
            if (_cancelTitle != null)
            {
                SetCancelButtonTitle(_cancelTitle);
            }

            SetCancelable(_cancelable);
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Calls the listener itself before dismissing.
        /// </summary>
        private void CancelButtonClick(object sender, System.EventArgs e)
        {
            _cancelAction?.OnCancel(this);
            Dismiss();
        }

        private void StartSpinner()
        {
            _blueCircle.StartAnimation(_rotateAnimationClockwise);
            _orangeCircle.StartAnimation(_rotateAnimation);
        }

        private void StopSpinner()
        {
            _blueCircle?.ClearAnimation();
            _orangeCircle?.ClearAnimation();
        }
    }
}
