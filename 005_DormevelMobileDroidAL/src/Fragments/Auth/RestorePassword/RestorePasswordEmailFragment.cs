/*
 * First step of password recovery: collects an email and asks the view model to start the reset.
 * OnCreateView finds the widgets, attaches handlers, fills labels from the view model and restores
 * any email already held there; OnDestroyView detaches the same handlers. The reset button and the
 * keyboard Done action both go through InitiateReset, which validates the field first and hides
 * the loader when the request ends.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Utils;
using Google.Android.Material.TextField;

namespace Dormevel.Mobile.Droid.AL.Fragments.Auth.RestorePassword
{
    public sealed partial class RestorePasswordEmailFragment : BaseFragment<RestorePasswordEmailScreenViewModel>
    {
        const string Caller = nameof(RestorePasswordEmailFragment);

        TextView _txtHeaderMessage;
        TextInputLayout _boxEmail;
        EditText _fldEmail;
        Button _btnResetPassword;
        ImageButton _btnBack;
        FullScreenKeyboardUtil kbUtils;

        public static RestorePasswordEmailFragment NewInstance() => new RestorePasswordEmailFragment();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_restore_pass_email, container, false);
            InitView(view);
            return view;
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            kbUtils = new FullScreenKeyboardUtil(Activity, view);
        }

        public override void OnResume()
        {
            KeyboardUtils.HideKeyboard(this);
            base.OnResume();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Unsubscribing releases the handlers attached in RegisterEvents, so the discarded
            // widgets keep no reference to this fragment.
            UnregisterEvents();
        }

        void InitView(View rootView)
        {
            // Widgets must be found before handlers are attached or text is set, since the later
            // steps dereference these fields.
            RegisterElements(rootView);
            RegisterEvents();
            TranslateView();
            BindDataToView();
        }

        void RegisterElements(View rootView)
        {
            _btnBack = rootView.FindViewById<ImageButton>(Resource.Id.fragment_restore_pass_email_btnBack);
            _txtHeaderMessage = rootView.FindViewById<TextView>(Resource.Id.fragment_restore_pass_email_txtHeaderMessage);
            _boxEmail = rootView.FindViewById<TextInputLayout>(Resource.Id.fragment_restore_pass_email_boxEmail);
            _fldEmail = rootView.FindViewById<EditText>(Resource.Id.fragment_restore_pass_email_fldEmail);
            _btnResetPassword = rootView.FindViewById<Button>(Resource.Id.fragment_restore_pass_email_btnResetPassword);
        }

        void RegisterEvents()
        {
            _btnBack.Click += BackBtnClick;
            _btnResetPassword.Click += BtnResetPasswordOnClick;
            _fldEmail.TextChanged += FldEmailOnTextChanged;
            _fldEmail.EditorAction += FldEmailOnEditAction;
        }

        void UnregisterEvents()
        {
            _btnBack.Click -= BackBtnClick;
            _btnResetPassword.Click -= BtnResetPasswordOnClick;
            _fldEmail.TextChanged -= FldEmailOnTextChanged;
            _fldEmail.EditorAction -= FldEmailOnEditAction;
        }

        void TranslateView()
        {
            // Without a view model the labels keep their layout text; BindDataToView tolerates the
            // same case through null-conditional access.
            if (ViewModel == null) return;

            _txtHeaderMessage.Text = ViewModel.EnterEmailStepHeaderText;
            _fldEmail.Hint = ViewModel.EmailPlaceholder;
            _btnResetPassword.Text = ViewModel.EnterEmailStepButtonTitle;
        }

        void BindDataToView()
        {
            // Null at any level of the chain sets the text to null, which leaves the field empty.
            _fldEmail.Text = ViewModel?.CurrentResetModel?.Email;
        }

        void BackBtnClick(object sender, EventArgs e) => ViewModel.NavigateBack();

        void BtnResetPasswordOnClick(object sender, EventArgs eventArgs)
        {
            InitiateReset(_fldEmail.Text);
        }

        void FldEmailOnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            // Acts only while an error is shown: the first edit after a failed check restores the
            // normal text color and clears the error.
            if (!_boxEmail.ErrorEnabled) return;
            var textColor = Android.Graphics.Color.Black;

            // Context is null once the fragment is detached, so black serves as the fallback
            // color.
            if (Context != null)
            {
                var color = ContextCompat.GetColor(Context, Resource.Color.color_text_auth);
                textColor = new Android.Graphics.Color(color);
            }

            _fldEmail.SetTextColor(textColor);
            _boxEmail.Error = string.Empty;
            _boxEmail.ErrorEnabled = false;
        }

        void FldEmailOnEditAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Lets the keyboard's Done key submit the same way as the reset button.
            if (e.ActionId.Equals(ImeAction.Done))
            {
                InitiateReset(_fldEmail.Text);
            }
        }

        private async void InitiateReset(string email)
        {
            // Invalid input stops here, before the keyboard is hidden or any request is sent.
            if (!IsEmailValid()) return;
            try
            {
                if (Activity != null)
                    KeyboardUtils.HideKeyboard(Activity);

                await this.ViewModel.ResetPasswordRequest(email);
            }
            finally
            {
                // Hides the loader whether the request completes or throws.
                Loader.Hide();
            }
        }

        /// <summary>
        /// Validity is decided by TextFieldUtils, given the layout, the field and the view model's
        /// IsValidEmail as the rule.
        /// </summary>
        private bool IsEmailValid() => TextFieldUtils.IsFieldValid(_boxEmail, _fldEmail, ViewModel.IsValidEmail);
    }
}
