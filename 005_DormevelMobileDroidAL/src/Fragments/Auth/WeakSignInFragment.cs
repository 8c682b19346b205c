/*
 * Shows the sign-in screen for a known user, shaped by the view model's auth type. A Custom
 * account gets the email and password form; any other type gets only the single social button
 * matching AuthSocialType. The form validates both fields before calling LoginCustomProfile, and
 * clears its error styling on resume and whenever either field's text or focus changes. The typed
 * email survives recreation through the saved-instance bundle. Handlers are attached in
 * OnViewCreated and removed in OnDestroyView.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Listeners;
using Dormevel.Mobile.Droid.AL.Utils;
using Google.Android.Material.TextField;
using Core = Dormevel.Mobile.Core;

namespace Dormevel.Mobile.Droid.AL.Fragments.Auth
{
    public partial class WeakSignInFragment : BaseAuthFragment<WeakSignInScreenViewModel>
    {
        private const string Caller = "WeakSignInFragment";

        private ImageButton _btnBack;
        private Button _btnSignInFacebook;
        private Button _btnSignInGoogle;
        private Button _btnSignInApple;

        private TextInputLayout _boxEmail;
        private EditText _fldEmail;
        private TextInputLayout _boxPassword;
        private EditText _fldPassword;

        private Button _btnSignIn;
        private TextView _txtRestorePassword;
        private TextView _txtUserGreetingLabel;
        private TextView _txtLogin;
        private TextView _txtAnotherUser;
        private TextView _txtChange;
        private FrameLayout _layoutPasswordField;

        private FullScreenKeyboardUtil kbUtils;

        public static WeakSignInFragment NewInstance() => new WeakSignInFragment();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            => inflater.Inflate(Resource.Layout.weak_login, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // InitView runs first because TranslateView fills the email field from
            // ViewModel.Email; restoring afterwards lets the email saved in the bundle replace
            // that value.
            InitView();
            RestoreSavedState(savedInstanceState);

            // The keyboard helper is built only after the view has been initialised, from the
            // activity and this fragment's root view.
            this.kbUtils = new FullScreenKeyboardUtil(Activity, view);
        }

        #region overrides

        public override void OnResume()
        {
            base.OnResume();
            // Clearing errors on resume means a user returning to the screen does not see
            // validation messages from an earlier attempt.
            HideSignInFormErrors();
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

        public override void OnSaveInstanceState(Bundle outState)
        {
            // The null-conditional covers a save before RegisterElements has run, when _fldEmail
            // is still null; the key matches the one read in RestoreSavedState.
            outState.PutString("_fldEmail", _fldEmail?.Text);
            base.OnSaveInstanceState(outState);
        }

        #endregion

        #region init

        private void InitView()
        {
            RegisterElements();
            RegisterEvents();
            InitViewState();
            TranslateView();
        }

        protected void RegisterElements()
        {
            _btnBack = View.FindViewById<ImageButton>(Resource.Id.ButtonGoBack);
            _btnSignInFacebook = View.FindViewById<Button>(Resource.Id.ButtonSignInFacebook);
            _btnSignInGoogle = View.FindViewById<Button>(Resource.Id.ButtonSignInGoogle);

            _txtUserGreetingLabel = View.FindViewById<TextView>(Resource.Id.TextUserGreeting);
            _txtLogin = View.FindViewById<TextView>(Resource.Id.TextLogin);
            _txtAnotherUser = View.FindViewById<TextView>(Resource.Id.TextAnotherUser);
            _txtChange = View.FindViewById<TextView>(Resource.Id.TextChange);
            _txtRestorePassword = View.FindViewById<TextView>(Resource.Id.TextRestorePassword);

            _boxEmail = View.FindViewById<TextInputLayout>(Resource.Id.FieldBoxEmail);
            _fldEmail = View.FindViewById<EditText>(Resource.Id.FieldEmail);

            _layoutPasswordField = View.FindViewById<FrameLayout>(Resource.Id.LayoutPasswordField);
            _boxPassword = View.FindViewById<TextInputLayout>(Resource.Id.FieldBoxPassword);
            _fldPassword = View.FindViewById<EditText>(Resource.Id.FieldPassword);

            _btnSignIn = View.FindViewById<Button>(Resource.Id.ButtonSignIn);
            _btnSignInApple = View.FindViewById<Button>(Resource.Id.ButtonSignInApple);
        }

        #endregion

        #region events

        private void RegisterEvents()
        {
            _btnSignInFacebook.SetOnClickListener(new SingleClickListenerAsync(SignInWithFacebook));
            _btnSignInGoogle.SetOnClickListener(new SingleClickListenerAsync(SignInWithGoogle));
            _btnSignInApple.SetOnClickListener(new SingleClickListener(SignInWithApple));

            // Email and password share one text-change handler and one focus handler, since both
            // only clear form errors.
            _fldEmail.TextChanged += SignInFormOnTextChanged;
            _fldEmail.FocusChange += SignInFormOnFocusChange;

            _fldPassword.TextChanged += SignInFormOnTextChanged;
            _fldPassword.FocusChange += SignInFormOnFocusChange;
            _fldPassword.EditorAction += PasswordFieldOnEditorAction;

            _btnSignIn.Click += BtnSignInOnClick;
            _btnBack.Click += BackBtnClick;
            _txtRestorePassword.SetOnClickListener(new SingleClickListener(TxtRestorePasswordOnClick));
            _txtChange.Click += ChangeBtnClick;
        }

        private void UnregisterEvents()
        {
            // Passing null replaces the listener objects created inline in RegisterEvents, which
            // have no stored reference to unsubscribe.
            _btnSignInFacebook.SetOnClickListener(null);
            _btnSignInGoogle.SetOnClickListener(null);
            _btnSignInApple.SetOnClickListener(null);

            _fldEmail.TextChanged -= SignInFormOnTextChanged;
            _fldEmail.FocusChange -= SignInFormOnFocusChange;

            _fldPassword.TextChanged -= SignInFormOnTextChanged;
            _fldPassword.FocusChange -= SignInFormOnFocusChange;
            _fldPassword.EditorAction -= PasswordFieldOnEditorAction;

            _btnSignIn.Click -= BtnSignInOnClick;
            _btnBack.Click -= BackBtnClick;
            _txtRestorePassword.SetOnClickListener(null);
            _txtChange.Click -= ChangeBtnClick;
        }

        #endregion

        #region TranslateView

        public void TranslateView()
        {
            _btnSignInFacebook.Text = ViewModel.FacebookBtnTitle;
            _btnSignInGoogle.Text = ViewModel.GoogleBtnTitle;
            _btnSignInApple.Text = ViewModel.AppleButtonTitle;

            _fldEmail.Hint = ViewModel.EmailPlaceholder;
            _fldPassword.Hint = ViewModel.PasswordPlaceholder;
            _btnSignIn.Text = ViewModel.SignInBtnTitle;

            _txtRestorePassword.Text = ViewModel.RestorePasswordBtnTitle;
            _txtUserGreetingLabel.Text = ViewModel.UserGreetingText;
            _txtAnotherUser.Text = ViewModel.NotUserText;
            _fldEmail.Text = ViewModel.Email;
            _txtChange.Text = ViewModel.ChangeBtnTitle;
            _txtLogin.Text = ViewModel.SignInRationale;
        }

        #endregion

        #region PrivateMethods

        private void RestoreSavedState(Bundle savedState)
        {
            if (savedState == null) return;

            // GetString returns null for a missing key, which leaves the email field empty.
            _fldEmail.Text = savedState.GetString("_fldEmail");
        }

        #endregion

        #region CallbackDefinition

        #region View2ViewModel

        private void ChangeBtnClick(object sender, EventArgs e) => ViewModel.OnChangeSelected();

        private void BackBtnClick(object sender, EventArgs e) => ViewModel.NavigateBack();

        private void BtnSignInAppleOnClick(object sender, EventArgs eventArgs) => SignInWithApple();

        private async void BtnSignInOnClick(object sender, EventArgs eventArgs) => await SignIn();

        private void TxtRestorePasswordOnClick() => ViewModel.OnRestorePasswordSelected();

        private void SignInFormOnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs) =>
            HideSignInFormErrors();

        private void SignInFormOnFocusChange(object sender, View.FocusChangeEventArgs focusChangeEventArgs) =>
            HideSignInFormErrors();

        #endregion

        #region ViewModel2View

        private void InitViewState()
        {
            // Hiding every social button first leaves at most one visible after the switch, and
            // none in the Custom branch.
            HideAllSocialSignInButtons();

            if (ViewModel.AuthType == AuthenticationMethodType.Custom)
            {
                _boxEmail.Visibility = ViewStates.Visible;
                _layoutPasswordField.Visibility = ViewStates.Visible;
                _btnSignIn.Visibility = ViewStates.Visible;
                return;
            }

            // A social type not listed in the switch below leaves the form and all social buttons
            // hidden.
            _boxEmail.Visibility = ViewStates.Gone;
            _layoutPasswordField.Visibility = ViewStates.Gone;
            _btnSignIn.Visibility = ViewStates.Gone;

            switch (ViewModel.AuthSocialType)
            {
                case AuthenticationSocialNetwork.Facebook:
                    _btnSignInFacebook.Visibility = ViewStates.Visible;
                    break;
                case AuthenticationSocialNetwork.Google:
                // GoogleV2 reuses the Google button.
                case AuthenticationSocialNetwork.GoogleV2:
                    _btnSignInGoogle.Visibility = ViewStates.Visible;
                    break;
                case AuthenticationSocialNetwork.Apple:
                // AppleCustom reuses the Apple button.
                case AuthenticationSocialNetwork.AppleCustom:
                    _btnSignInApple.Visibility = ViewStates.Visible;
                    break;
            }
        }

        private void HideSignInFormErrors()
        {
            //if all boxes are already normal, we don't have to do anything
            if (!_boxEmail.ErrorEnabled && !_boxPassword.ErrorEnabled) return;

            // Black is used when the fragment has no Context; otherwise the text_input_borders
            // colour resource is resolved, so both fields return to that colour.
            var textColor = Color.Black;
            if (this.Context is {} context)
            {
                var color = ContextCompat.GetColor(context, Resource.Color.text_input_borders);
                textColor = new Color(color);
            }

            _fldEmail.SetTextColor(textColor);
            // Both boxes are reset together even if only one had an error, so the early return
            // above is the only per-box check.
            _boxEmail.ErrorEnabled = false;
            _boxEmail.Error = string.Empty;

            _fldPassword.SetTextColor(textColor);
            _boxPassword.ErrorEnabled = false;
            _boxPassword.Error = string.Empty;
        }

        private async System.Threading.Tasks.Task SignIn()
        {
            //Need to validate both Password and Email, as validation has a side-effect as it shows form errors
            if (!(IsEmailValid() & IsPasswordValid())) return;

            try
            {
                // The keyboard is hidden before the await so it is out of the way while the view
                // model logs in.
                KeyboardUtils.HideKeyboard(Activity);
                await ViewModel.LoginCustomProfile(_fldEmail.Text, _fldPassword.Text);
            }
            finally
            {
                // The loader is hidden whether login succeeds or throws; an exception still
                // propagates to the caller.
                Loader.Hide();
            }
        }

        private async void PasswordFieldOnEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Only the Done action on the password field submits the form.
            if (e.ActionId.Equals(ImeAction.Done))
            {
                try
                {
                    await SignIn();
                }
                catch (Exception ex)
                {
                    // Sign-in failures from the keyboard path are written to the Android log under
                    // Caller rather than rethrown.
                    Android.Util.Log.Error(Caller, ex.ToString());
                }
            }
        }

        /// <summary>
        /// Called at the start of InitViewState so each visibility decision starts from all social
        /// buttons gone.
        /// </summary>
        private void HideAllSocialSignInButtons()
        {
            _btnSignInFacebook.Visibility = ViewStates.Gone;
            _btnSignInApple.Visibility = ViewStates.Gone;
            _btnSignInGoogle.Visibility = ViewStates.Gone;
        }

        #endregion

        #endregion

        /// <summary>
        /// Applies the view model's email rule through TextFieldUtils with the email box and field;
        /// SignIn calls it alongside IsPasswordValid.
        /// </summary>
        private bool IsEmailValid() => TextFieldUtils.IsFieldValid(_boxEmail, _fldEmail, ViewModel.IsValidEmail);

        /// <summary>
        /// Same pattern for the password box and field, using the view model's password rule.
        /// </summary>
        private bool IsPasswordValid() => TextFieldUtils.IsFieldValid(_boxPassword, _fldPassword, ViewModel.IsValidPassword);
    }
}
