/*
 * Second, confirmation screen of the trip-cancellation flow, reading the view model shared through
 * TripCancellationActivity. Depending on IsPasswordRequiredToOrderCancel, it shows either a
 * password field or a confirmation switch. The cancel button always starts disabled and is enabled
 * by typing a non-empty password or by turning the switch on. Pressing it passes the password
 * field's text to the activity's CancelOrder. Tracking of the screen opening happens at most once
 * per fragment instance.
 */
using System;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Screens;
using Dormevel.Mobile.Droid.AL.Utils;

namespace Dormevel.Mobile.Droid.AL.Fragments
{
    public sealed class TripCancellationSecondFragment : BaseFragment, CompoundButton.IOnCheckedChangeListener
    {
        #region Fields

        /// <summary>
        /// Prevents TrackSecondScreenOpen from repeating when OnViewCreated runs again for the same
        /// instance.
        /// </summary>
        private bool _isOpenScreenTracked;
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private TextView _txtConfirmationHeader;
        private LinearLayout _boxConfirmationSocialAuth;
        private TextView _txtCancellationQuestion;
        private EditText _editPassword;
        private Switch _confirmationSwitch;
        private TextView _txtWarningHeader;
        private TextView _txtWarningMessage;
        private Button _bntCancelTrip;

        #endregion

        #region Properties

        /// <summary>
        /// Looked up through the activity each time; null when detached.
        /// </summary>
        public TripCancellationScreenViewModel ViewModel => TripCancellationActivity?.ViewModel;

        public TripCancellationActivity TripCancellationActivity => (TripCancellationActivity)Activity;

        #endregion

        #region Overrides

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.TripCancellationSecondScreen, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            InitView();

            if (!_isOpenScreenTracked)
            {
                ViewModel?.TrackSecondScreenOpen();
                _isOpenScreenTracked = true;
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
        }

        /// <summary>
        /// Called because the fragment registers itself as the switch's listener. Checked enables
        /// the cancel button, unchecked disables it.
        /// </summary>
        public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
            SetCancelButtonEnabled(isChecked);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The view model belongs to the activity and is shared with the other cancellation
            // fragments, so it is disposed here only when the activity itself is finishing.
            if (Activity?.IsFinishing == true)
            {
                ViewModel?.Dispose();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Widgets are looked up first because the action bar, binding and event steps all
        /// dereference them.
        /// </summary>
        private void InitView()
        {
            RegisterElements();
            SetupActionBar();
            BindDataToView();
            RegisterEvents();
        }

        private void RegisterElements()
        {
            _toolbar = View.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            _txtConfirmationHeader = View.FindViewById<TextView>(Resource.Id.txt_confirmation_header);
            _txtCancellationQuestion = View.FindViewById<TextView>(Resource.Id.txt_cancellation_question);
            _boxConfirmationSocialAuth = View.FindViewById<LinearLayout>(Resource.Id.box_confirmation_social_auth);
            _editPassword = View.FindViewById<EditText>(Resource.Id.edit_password);
            _confirmationSwitch = View.FindViewById<Switch>(Resource.Id.confirmation_switch);
            _txtWarningHeader = View.FindViewById<TextView>(Resource.Id.txt_warning_header);
            _txtWarningMessage = View.FindViewById<TextView>(Resource.Id.txt_warning_message);
            _bntCancelTrip = View.FindViewById<Button>(Resource.Id.btn_cancel_trip);
        }

        private void SetupActionBar()
        {
            // Without an AppCompatActivity host, the toolbar is neither installed nor titled.
            if (Activity is AndroidX.AppCompat.App.AppCompatActivity compatActivity)
            {
                compatActivity.SetSupportActionBar(_toolbar);
                compatActivity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                compatActivity.SupportActionBar.SetDisplayShowHomeEnabled(true);
                if (ViewModel != null)
                {
                    _toolbar.Title = ViewModel.ScreenTitle;
                }
            }
        }

        private void RegisterEvents()
        {
            _bntCancelTrip.Click += CancelTrip;
            _confirmationSwitch.SetOnCheckedChangeListener(this);
            // Every edit re-evaluates the button, so clearing the field disables it again.
            _editPassword.TextChanged += (sender, args) => OnPasswordChange();
        }

        private void OnPasswordChange()
        {
            // Null or empty text disables the button, and any other text enables it. For example,
            // "" gives disabled, while "a" or even a single space gives enabled.
            bool shouldCancelBtnBeActive = !string.IsNullOrEmpty(_editPassword.Text);
            SetCancelButtonEnabled(shouldCancelBtnBeActive);
        }

        private void CancelTrip(object sender, EventArgs e)
        {
            // In switch mode the hidden password field's current text is still what gets passed.
            TripCancellationActivity?.CancelOrder(_editPassword.Text);
        }

        private void BindDataToView()
        {
            TripCancellationScreenViewModel viewModel = ViewModel;
            if (viewModel is null)
            {
                return;
            }

            // Exactly one confirmation control is visible: the password field when a password is
            // required, the switch otherwise.
            if (viewModel.IsPasswordRequiredToOrderCancel)
            {
                _confirmationSwitch.Visibility = ViewStates.Gone;
                _editPassword.Visibility = ViewStates.Visible;
                _editPassword.Hint = viewModel.PasswordHint;
            }
            else
            {
                _editPassword.Visibility = ViewStates.Gone;

                _confirmationSwitch.Visibility = ViewStates.Visible;
                _confirmationSwitch.TextOn = AppStrings.Message_No;
                _confirmationSwitch.TextOn = AppStrings.Message_Yes;
                _confirmationSwitch.TextOn = AppStrings.Message_No;
            }
            _txtConfirmationHeader.Text = ViewModel.ConfirmHeader;
            _txtCancellationQuestion.Text = ViewModel.ConfirmMessage;
            _txtWarningHeader.Text = viewModel.WarningHeader;
            _txtWarningMessage.Text = viewModel.WarningMessage;
            _bntCancelTrip.Text = viewModel.CancelTripBtnText;
            // The button is disabled after every bind, so the user must always confirm through the
            // visible control.
            SetCancelButtonEnabled(false);
        }

        private void SetCancelButtonEnabled(bool isEnabled)
        {
            _bntCancelTrip.Enabled = isEnabled;
        }

        #endregion
    }
}
