/*
 * Final step of password recovery: takes a new password and its confirmation and passes both to
 * the view model's ChangePassword. The set button and the Done action on the confirmation field
 * both run CheckValidityAndSetPassword, which validates both fields before any request. Each field
 * clears its own error on the first edit after a failed check, and handlers attached in InitView
 * are detached in OnDestroyView before the base teardown.
 */
using System;
using System.Threading.Tasks;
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
    public sealed partial class RestorePasswordSetPasswordFragment : BaseFragment<RestorePasswordSetPasswordScreenViewModel>
    {
        const string Caller = nameof(RestorePasswordSetPasswordFragment);

        TextView _txtHeaderMessage;
        TextInputLayout _boxPassword;
        EditText _fldPassword;
        TextInputLayout _boxConfirmPassword;
        EditText _fldConfirmPassword;
        Button _btnSetPassword;
        ImageButton _btnBack;
        FullScreenKeyboardUtil kbUtils;

        public static RestorePasswordSetPasswordFragment NewInstance() => new RestorePasswordSetPasswordFragment();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_restore_pass_set_password, container, false);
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
            base.OnResume();
            KeyboardUtils.HideKeyboard(this);
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnDestroyView()
        {
            UnregisterEvents();
            base.OnDestroyView();
        }

        void InitView(View rootView)
        {
            RegisterElements(rootView);
            RegisterEvents();
            // No view-model data is written into the fields, so both open with whatever the layout
            // holds.
            TranslateView();
        }

        void RegisterElements(View rootView)
        {
            _btnBack = rootView.FindViewById<ImageButton>(Resource.Id.fragment_restore_pass_set_password_btnBack);
            _txtHeaderMessage = rootView.FindViewById<TextView>(Resource.Id.fragment_restore_pass_set_password_txtHeaderMessage);
            _boxPassword = rootView.FindViewById<TextInputLayout>(Resource.Id.fragment_restore_pass_set_password_boxPassword);
            _fldPassword = rootView.FindViewById<EditText>(Resource.Id.fragment_restore_pass_set_password_fldPassword);
            _boxConfirmPassword = rootView.FindViewById<TextInputLayout>(Resource.Id.fragment_restore_pass_set_password_boxConfirmPassword);
            _fldConfirmPassword = rootView.FindViewById<EditText>(Resource.Id.fragment_restore_pass_set_password_fldConfirmPassword);
            _btnSetPassword = rootView.FindViewById<Button>(Resource.Id.fragment_restore_pass_set_password_btnSetPassword);
        }

        void RegisterEvents()
        {
            _btnBack.Click += BackBtnClick;
            _btnSetPassword.Click += BtnSetPasswordOnClick;

            _fldPassword.TextChanged += FldPasswordOnTextChanged;
            _fldConfirmPassword.TextChanged += FldConfirmPasswordOnTextChanged;
            // Only the confirmation field has an editor action; Done on the password field does
            // not submit.
            _fldConfirmPassword.EditorAction += FldConfirmPasswordOnEditorAction;
        }

        void UnregisterEvents()
        {
            _btnBack.Click -= BackBtnClick;
            _btnSetPassword.Click -= BtnSetPasswordOnClick;

            _fldPassword.TextChanged -= FldPasswordOnTextChanged;
            _fldConfirmPassword.TextChanged -= FldConfirmPasswordOnTextChanged;
            _fldConfirmPassword.EditorAction -= FldConfirmPasswordOnEditorAction;
        }

        void TranslateView()
        {
            // Without a view model, header, hints and button keep their layout text.
            if (ViewModel == null) return;

            _txtHeaderMessage.Text = ViewModel.ChangePasswordStepHeaderText;
            _fldPassword.Hint = ViewModel.NewPasswordPlaceHolder;
            _fldConfirmPassword.Hint = ViewModel.ConfirmPasswordPlaceHolder;
            _btnSetPassword.Text = ViewModel.ChangePasswordStepSetButtonTitle;
        }

        void BackBtnClick(object sender, EventArgs e) => ViewModel.NavigateBack();

        async void BtnSetPasswordOnClick(object sender, EventArgs eventArgs)
        {
            await CheckValidityAndSetPassword();
        }

        void FldPasswordOnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            // Edits to the password field clear only its own error; the confirmation field's error
            // stays until that field is edited, which FldConfirmPasswordOnTextChanged handles the
            // same way.
            if (!_boxPassword.ErrorEnabled) return;

            _fldPassword.SetTextColor(GetAuthTextColor());
            _boxPassword.Error = string.Empty;
            _boxPassword.ErrorEnabled = false;
        }

        void FldConfirmPasswordOnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            if (!_boxConfirmPassword.ErrorEnabled) return;

            _fldConfirmPassword.SetTextColor(GetAuthTextColor());
            _boxConfirmPassword.Error = string.Empty;
            _boxConfirmPassword.ErrorEnabled = false;
        }

        async void FldConfirmPasswordOnEditorAction(object sender, TextView.EditorActionEventArgs e)
        {

            // Other editor actions, such as Next, are ignored.
            if (e.ActionId.Equals(ImeAction.Done))
            {
                await CheckValidityAndSetPassword();
            }
        }

        private async Task CheckValidityAndSetPassword()
        {
            // Both fields must pass; otherwise nothing is sent and the keyboard is not hidden.
            if (!IsPasswordsValid()) return;

            // Field texts are read after validation, so the values sent are the ones just checked.
            await SetNewPassword(_fldPassword.Text, _fldConfirmPassword.Text);
        }

        private async Task SetNewPassword(string newPassword, string confirmPassword)
        {
            try
            {
                KeyboardUtils.HideKeyboard(Activity);

                // Both raw texts are passed on unchanged; field validation has already run in
                // IsPasswordsValid.
                await this.ViewModel.ChangePassword(newPassword, confirmPassword);
            }
            finally
            {
                // Hides the loader whether ChangePassword completes or throws; exceptions are not
                // caught here and reach the awaiting handler.
                Loader.Hide();
            }
        }

        /// <summary>
        /// Normal auth text color from resources, or black when Context is null because the
        /// fragment is detached.
        /// </summary>
        Color GetAuthTextColor()
        {
            var textColor = Android.Graphics.Color.Black;

            if (Context != null)
            {
                var color = ContextCompat.GetColor(Context, Resource.Color.color_text_auth);
                textColor = new Android.Graphics.Color(color);
            }

            return textColor;
        }

        (bool, string) ValidateConfirmPassword(string text) => ViewModel.IsConfirmPassValid(text, _fldPassword.Text);

        /// <summary>
        /// Uses &amp; rather than &amp;&amp; so both fields are validated even when the first
        /// fails, letting each layout receive its own result. The confirmation rule reads the
        /// password field at call time and passes both texts to the view model's
        /// IsConfirmPassValid.
        /// </summary>
        private bool IsPasswordsValid() => TextFieldUtils.IsFieldValid(_boxPassword, _fldPassword, ViewModel.IsValidPassword)
                                           & TextFieldUtils.IsFieldValid(_boxConfirmPassword, _fldConfirmPassword, ValidateConfirmPassword);
    }
}
