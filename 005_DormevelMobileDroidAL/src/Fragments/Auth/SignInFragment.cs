/*
 * Drives an Android email and password sign-in screen with extra Facebook, Google and Apple
 * sign-in buttons, and hands every sign-in and navigation action to SignInScreenViewModel.
 * OnViewCreated looks up the views, attaches handlers, copies view-model text into them and then
 * restores the saved email. OnDestroyView detaches the same handlers. Typing or moving focus
 * clears field errors. A sign-in validates both fields, hides the keyboard, awaits the view-model
 * login, stores the email on the view model and hides Loader in a finally block.
 */
using System;
using System.Threading.Tasks;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth.Navigation;
using Dormevel.Mobile.Droid.AL.Listeners;
using Dormevel.Mobile.Droid.AL.Utils;
using Google.Android.Material.TextField;

namespace Dormevel.Mobile.Droid.AL.Fragments.Auth
{
    public partial class SignInFragment : BaseAuthFragment<SignInScreenViewModel>
    {
        private ImageButton _btnBack;
        private TextView _txtSignInWithYourAccout;
        private Button _btnSignInFacebook;
        private Button _btnSignInGoogle;
        private Button _btnSignInApple;
        private TextInputLayout _boxEmail;
        private EditText _fldEmail;
        private TextInputLayout _boxPassword;
        private EditText _fldPassword;
        private Button _btnSignIn;
        private TextView _txtRestorePassword;
        private TextView _txtRegister;

        private FullScreenKeyboardUtil kbUtils;

        private String Caller => "SignInFragment";

        public static SignInFragment NewInstance()
        {
            SignInFragment fragment = new SignInFragment();
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) 
            => inflater.Inflate(Resource.Layout.fragment_sign_in, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            InitView();
            // Runs after InitView so the fields exist and their handlers are attached. Setting the
            // email text fires TextChanged, which clears any error state.
            RestoreSavedState(savedInstanceState);

            // Required for keyboard hide
            kbUtils = new FullScreenKeyboardUtil(Activity, view);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Clears errors left from before the screen was paused, so a returning user sees a
            // neutral form.
            HideSignInFormErrors();
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnDestroyView()
        {
            // Handlers are detached while the view references are still set, before the base class
            // tears the view down.
            UnregisterEvents();
            base.OnDestroyView();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Only the email survives recreation, so the password field comes back empty. The key
            // is nameof(_fldEmail), the same key RestoreSavedState reads, so renaming the field
            // changes both sides together.
            outState.PutString(nameof(_fldEmail), _fldEmail?.Text);
            base.OnSaveInstanceState(outState);
        }

        private void InitView()
        {
            RegisterElements();
            RegisterEvents();
            TranslateView();
        }

        private void RegisterElements()
        {
            _btnBack = View.FindViewById<ImageButton>(Resource.Id.btnBack);
            _txtSignInWithYourAccout = View.FindViewById<TextView>(Resource.Id.txtSignInWithYourAccount);
            _btnSignInFacebook = View.FindViewById<Button>(Resource.Id.btnSignInFacebook);
            _btnSignInGoogle = View.FindViewById<Button>(Resource.Id.btnSignInGoogle);
            _boxEmail = View.FindViewById<TextInputLayout>(Resource.Id.boxEmail);
            _fldEmail = View.FindViewById<EditText>(Resource.Id.fldEmail);
            _boxPassword = View.FindViewById<TextInputLayout>(Resource.Id.boxPassword);
            _fldPassword = View.FindViewById<EditText>(Resource.Id.fldPassword);
            _btnSignIn = View.FindViewById<Button>(Resource.Id.btnSignIn);
            _txtRestorePassword = View.FindViewById<TextView>(Resource.Id.txtRestorePassword);
            _txtRegister = View.FindViewById<TextView>(Resource.Id.txtRegister);
            _btnSignInApple = View.FindViewById<Button>(Resource.Id.btnSignInApple);
        }

        /// <summary>
        /// The social and sign-in buttons use SingleClickListenerAsync around Task-returning
        /// handlers. The Apple button and the two text links use SingleClickListener, and back uses
        /// a plain Click event. UnregisterEvents must undo each kind in the matching way: null
        /// listeners for SetOnClickListener, -= for events.
        /// </summary>
        private void RegisterEvents()
        {
            _btnSignInFacebook.SetOnClickListener(new SingleClickListenerAsync(SignInWithFacebook));
            _btnSignInGoogle.SetOnClickListener(new SingleClickListenerAsync(SignInWithGoogle));
            _btnSignInApple.SetOnClickListener(new SingleClickListener(SignInWithApple));

            _fldEmail.TextChanged += SignInFormOnTextChanged;
            _fldEmail.FocusChange += SignInFormOnFocusChange;

            _fldPassword.TextChanged += SignInFormOnTextChanged;
            _fldPassword.FocusChange += SignInFormOnFocusChange;
            _fldPassword.EditorAction += FldPasswordOnEditorAction;

            _btnSignIn.SetOnClickListener(new SingleClickListenerAsync(SignIn));
            _btnBack.Click += BackBtnClick;
            _txtRestorePassword.SetOnClickListener(new SingleClickListener(TxtRestorePasswordOnClick));
            _txtRegister.SetOnClickListener(new SingleClickListener(TxtRegisterOnClick));
        }

        private void UnregisterEvents()
        {
            _btnSignInFacebook.SetOnClickListener(null);
            _btnSignInGoogle.SetOnClickListener(null);
            _btnSignInApple.SetOnClickListener(null);

            _fldEmail.TextChanged -= SignInFormOnTextChanged;
            _fldEmail.FocusChange -= SignInFormOnFocusChange;

            _fldPassword.TextChanged -= SignInFormOnTextChanged;
            _fldPassword.FocusChange -= SignInFormOnFocusChange;
            _fldPassword.EditorAction -= FldPasswordOnEditorAction;

            _btnSignIn.SetOnClickListener(null);
            _btnBack.Click -= BackBtnClick;
            _txtRestorePassword.SetOnClickListener(null);
            _txtRegister.SetOnClickListener(null);
        }

        /// <summary>
        /// Copies display strings from the view model into the views, so RegisterElements must have
        /// run first. The hints go on the TextInputLayout boxes rather than on the EditTexts.
        /// </summary>
        public void TranslateView()
        { 
            _btnSignInFacebook.Text = ViewModel.FacebookBtnTitle; 
            _btnSignInGoogle.Text = ViewModel.GoogleBtnTitle; 
            _btnSignInApple.Text = ViewModel.AppleButtonTitle; 
            _txtSignInWithYourAccout.Text = ViewModel.SignInWithYouAccountText; 
            _boxEmail.Hint = ViewModel.EmailPlaceholder; 
            _boxPassword.Hint = ViewModel.PasswordPlaceholder; 
            _btnSignIn.Text = ViewModel.SignInBtnTitle; 
            _txtRestorePassword.Text = ViewModel.RestorePasswordBtnTitle; 
            _txtRegister.Text = ViewModel.RegisterBtnTitle; 
        }

        private void RestoreSavedState(Bundle savedState)
        {
            // A first launch has no bundle, so the email keeps whatever the layout gave it.
            if (savedState == null) return;
            _fldEmail.Text = savedState.GetString(nameof(_fldEmail));
        }

        #region Event Handlers

        private void BackBtnClick(object sender, EventArgs e) => ViewModel.NavigateBack();

        /// <summary>
        /// This handler is async void, so no caller can observe its failures. Exceptions from
        /// SignIn are therefore caught here and logged under the Caller tag.
        /// </summary>
        private async void FldPasswordOnEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Only the IME Done action submits the form; any other editor action is ignored.
            if (e.ActionId.Equals(ImeAction.Done))
            {
                try
                {
                    await SignIn();
                }
                catch (Exception ex)
                {
                    Android.Util.Log.Error(Caller, ex.ToString());
                }
            }
        }

        private void TxtRestorePasswordOnClick() => ViewModel?.OnRestorePasswordSelected();

        private void TxtRegisterOnClick() => ViewModel?.OnRegisterSelected();

        private void SignInFormOnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs) => HideSignInFormErrors();

        private void SignInFormOnFocusChange(object sender, View.FocusChangeEventArgs focusChangeEventArgs)
        {
            HideSignInFormErrors();

            // Scrolls only when a field gains focus, the fragment root is a ScrollView, and the
            // sender is a View.
            if (!focusChangeEventArgs.HasFocus || View is not ScrollView scroll || sender is not View targetView) return;

            // Post queues the scroll behind the current event, and the scroll targets the field's
            // Bottom so the whole field comes into view.
            scroll.Post(() =>
            {
                scroll.SmoothScrollTo(0, targetView.Bottom);
            });
        }

        private void BtnSignInAppleOnClick(object sender, EventArgs eventArgs) => SignInWithApple();

        #endregion

        #region Functional

        private void HideSignInFormErrors()
        {
            // Returns early when neither box shows an error, so ordinary typing does not re-style
            // the fields on every keystroke.
            if (!_boxEmail.ErrorEnabled && !_boxPassword.ErrorEnabled) return;

            // Black is the fallback used when the fragment has no Context, such as when it is
            // detached.
            var color = Color.Black;

            if (Context != null)
            {
                var resColor = ContextCompat.GetColor(Context, Resource.Color.colorTextSecondary);
                color = new Color(resColor);
            }

            _fldEmail.SetTextColor(color);
            _boxEmail.ErrorEnabled = false;
            _boxEmail.Error = string.Empty;

            _fldPassword.SetTextColor(color);
            _boxPassword.ErrorEnabled = false;
            _boxPassword.Error = string.Empty;
        }

        private async Task SignIn()
        {
            // The non-short-circuit '|' runs both validators even when the email check already
            // fails. For example, an empty email with a bad password flags both fields at once.
            if (!IsEmailValid() | !IsPasswordValid()) return;

            try
            {
                KeyboardUtils.HideKeyboard(Activity);

                // Email is assigned only after the login completes. If the login throws, the
                // exception skips that assignment, and Loader.Hide still runs in finally.
                await ViewModel.LoginCustomProfile(_fldEmail.Text, _fldPassword.Text);

                ViewModel.Email = _fldEmail.Text;
            }
            finally
            {
                Loader.Hide();
            }
        }

        #endregion

        /// <summary>
        /// TextFieldUtils.IsFieldValid receives the layout box, the text field and the view-model
        /// predicate for that field.
        /// </summary>
        private bool IsEmailValid() => TextFieldUtils.IsFieldValid(_boxEmail, _fldEmail, ViewModel.IsValidEmail);

        private bool IsPasswordValid() => TextFieldUtils.IsFieldValid(_boxPassword, _fldPassword, ViewModel.IsValidPassword);
    }
}
