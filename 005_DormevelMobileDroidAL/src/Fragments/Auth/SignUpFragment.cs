/*
 * Drives an Android registration screen with first name, last name, email, password and
 * confirm-password fields, plus links to the terms of use and privacy policy, and delegates
 * registration and navigation to SignUpScreenViewModel. OnViewCreated looks up the views, attaches
 * handlers, sets the localized texts and pre-fills the email from the view model, then lets any
 * saved state override those values. Any edit or focus change clears the errors on all five
 * fields. Submitting runs every validator, hides the keyboard, awaits ViewModel.SignUp and hides
 * Loader whatever the outcome.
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
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth.Navigation;
using Dormevel.Mobile.Droid.AL.Listeners;
using Dormevel.Mobile.Droid.AL.Utils;
using Google.Android.Material.TextField;

namespace Dormevel.Mobile.Droid.AL.Fragments.Auth
{
    public partial class SignUpFragment : BaseAuthFragment<SignUpScreenViewModel>
    {
        private const string Caller = nameof(SignUpFragment);

        private ImageButton _btnBack;
      
        private TextInputLayout _boxFirstName;
        private EditText _fldFirstName;
       
        private TextInputLayout _boxLastName;
        private EditText _fldLastName;
       
        private TextInputLayout _boxEmail;
        private EditText _fldEmail;
       
        private TextInputLayout _boxPassword;
        private EditText _fldPassword;
       
        private TextInputLayout _boxConfirmPassword;
        private EditText _fldConfirmPassword;
     
        private TextView _txtTermsOfUse;
        private TextView _txtPrivacyPolicy;
      
        private Button _btnSignUp;

        public static SignUpFragment NewInstance()
        {
            var fragment = new SignUpFragment();
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) 
            => inflater.Inflate(Resource.Layout.fragment_sign_up, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            InitView();
            // Runs after PrefillFields, so when a bundle exists its saved email replaces
            // ViewModel.PrefilledEmail.
            RestoreSavedState(savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Clears errors left from before the screen was paused.
            HideSignUpFormErrors();
        }

        public override void OnDestroyView()
        {
            // Handlers are detached while the view references are still set, before the base
            // teardown.
            UnregisterEvents();
            base.OnDestroyView();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // The names and email are kept across recreation, but both password fields come back
            // empty. Each key is the nameof of its field, matching the keys RestoreSavedState
            // reads.
            outState.PutString(nameof(_fldFirstName), _fldFirstName?.Text);
            outState.PutString(nameof(_fldLastName), _fldLastName?.Text);
            outState.PutString(nameof(_fldEmail), _fldEmail?.Text);
            
            base.OnSaveInstanceState(outState);
        }

        private void InitView()
        {
            RegisterElements();
            RegisterEvents();
            TranslateView();
            // Order matters: the views must be looked up before handlers and texts are applied.
            // The email prefill comes last so it is not overwritten by the layout.
            PrefillFields();
        }

        private void RegisterElements()
        {
            _btnBack = View.FindViewById<ImageButton>(Resource.Id.btnBack);
          
            _boxFirstName = View.FindViewById<TextInputLayout>(Resource.Id.boxFirstName);
            _fldFirstName = View.FindViewById<EditText>(Resource.Id.fldFirstName);
          
            _boxLastName = View.FindViewById<TextInputLayout>(Resource.Id.boxLastName);
            _fldLastName = View.FindViewById<EditText>(Resource.Id.fldLastName);
          
            _boxEmail = View.FindViewById<TextInputLayout>(Resource.Id.boxEmail);
            _fldEmail = View.FindViewById<EditText>(Resource.Id.fldEmail);
         
            _boxPassword = View.FindViewById<TextInputLayout>(Resource.Id.boxPassword);
            _fldPassword = View.FindViewById<EditText>(Resource.Id.fldPassword);
     
            _boxConfirmPassword = View.FindViewById<TextInputLayout>(Resource.Id.boxConfirmPassword);
            _fldConfirmPassword = View.FindViewById<EditText>(Resource.Id.fldConfirmPassword);
         
            _txtTermsOfUse = View.FindViewById<TextView>(Resource.Id.txtTermsOfUse);
            _txtPrivacyPolicy = View.FindViewById<TextView>(Resource.Id.txtPrivacyPolicy);
           
            _btnSignUp = View.FindViewById<Button>(Resource.Id.btnSignUp);
        }

        /// <summary>
        /// The sign-up button and back use plain Click events, while the terms and privacy links
        /// use SingleClickListener. UnregisterEvents mirrors each kind.
        /// </summary>
        private void RegisterEvents()
        {
            _fldFirstName.TextChanged += SignUpFormOnTextChanged;
            _fldFirstName.FocusChange += SignUpFormOnFocusChange;

            _fldLastName.TextChanged += SignUpFormOnTextChanged;
            _fldLastName.FocusChange += SignUpFormOnFocusChange;

            _fldEmail.TextChanged += SignUpFormOnTextChanged;
            _fldEmail.FocusChange += SignUpFormOnFocusChange;

            _fldPassword.TextChanged += SignUpFormOnTextChanged;
            _fldPassword.FocusChange += SignUpFormOnFocusChange;

            _fldConfirmPassword.TextChanged += SignUpFormOnTextChanged;
            _fldConfirmPassword.FocusChange += SignUpFormOnFocusChange;
            _fldConfirmPassword.EditorAction += FldConfirmPasswordOnEditAction;

            _btnSignUp.Click += BtnSignUpOnClick;
            _txtTermsOfUse.SetOnClickListener(new SingleClickListener(TxtTermsOfUseOnClick));
           _txtPrivacyPolicy.SetOnClickListener(new SingleClickListener(TxtPrivacyPolicyOnClick));

            _btnBack.Click += BackBtnClick;
        }

        private void UnregisterEvents()
        {
            _fldFirstName.TextChanged -= SignUpFormOnTextChanged;
            _fldFirstName.FocusChange -= SignUpFormOnFocusChange;

            _fldLastName.TextChanged -= SignUpFormOnTextChanged;
            _fldLastName.FocusChange -= SignUpFormOnFocusChange;

            _fldEmail.TextChanged -= SignUpFormOnTextChanged;
            _fldEmail.FocusChange -= SignUpFormOnFocusChange;

            _fldPassword.TextChanged -= SignUpFormOnTextChanged;
            _fldPassword.FocusChange -= SignUpFormOnFocusChange;

            _fldConfirmPassword.TextChanged -= SignUpFormOnTextChanged;
            _fldConfirmPassword.FocusChange -= SignUpFormOnFocusChange;
            _fldConfirmPassword.EditorAction -= FldConfirmPasswordOnEditAction;
           
            _btnSignUp.Click -= BtnSignUpOnClick;
            _txtTermsOfUse.SetOnClickListener(null);
            _txtPrivacyPolicy.SetOnClickListener(null);

            _btnBack.Click -= BackBtnClick;
        }

        public void TranslateView()
        { 
            // The header and footer text views are looked up here instead of being stored in
            // fields, since nothing else touches them. Hints are set on the EditTexts directly.
            View.FindViewById<TextView>(Resource.Id.txtHeaderSignUp).Text = ViewModel.SignupHeaderText; 
            _fldFirstName.Hint = ViewModel.FirstNamePlaceholder; 
            _fldLastName.Hint = ViewModel.LastNamePlaceholder; 
            _fldEmail.Hint = ViewModel.EmailPlaceholder; 
            _fldPassword.Hint = ViewModel.PasswordPlaceholder; 
            _fldConfirmPassword.Hint = ViewModel.ConfirmPasswordPlaceholder; 
            View.FindViewById<TextView>(Resource.Id.txtFooterLine1).Text = ViewModel.FooterLine1; 
            _btnSignUp.Text = ViewModel.SignupButtonTitle; 
            View.FindViewById<TextView>(Resource.Id.txtFooterLine2_And).Text = ViewModel.FooterLine2And; 
            _txtTermsOfUse.Text = ViewModel.FooterLine2TermsOfUse; 
            // '|=' adds the underline flag and keeps the paint flags already set on the view.
            _txtTermsOfUse.PaintFlags |= PaintFlags.UnderlineText; 
            _txtPrivacyPolicy.Text = ViewModel.FooterLine2Policy; 
            _txtPrivacyPolicy.PaintFlags |= PaintFlags.UnderlineText; 
        }

        private void PrefillFields()
        {
            // Assigning Text fires TextChanged, which runs HideSignUpFormErrors.
            _fldEmail.Text = ViewModel.PrefilledEmail;
        }

        private void RestoreSavedState(Bundle savedState)
        {
            if (savedState == null) return;
            // GetString returns null for a missing key, which leaves the field empty.
            _fldFirstName.Text = savedState.GetString(nameof(_fldFirstName));
            _fldLastName.Text = savedState.GetString(nameof(_fldLastName));
            _fldEmail.Text = savedState.GetString(nameof(_fldEmail));
        }

        #region Event Handlers

        private void BackBtnClick(object sender, EventArgs e) => ViewModel.NavigateBack();

        private void SignUpFormOnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs) => HideSignUpFormErrors();

        private void SignUpFormOnFocusChange(object sender, View.FocusChangeEventArgs focusChangeEventArgs) => HideSignUpFormErrors();

        /// <summary>
        /// The click handler does not await SignUp, which is async void.
        /// </summary>
        private void BtnSignUpOnClick(object sender, EventArgs eventArgs)=> SignUp();

        private void TxtTermsOfUseOnClick() =>  ViewModel.OpenTermsOfUse();

        private void TxtPrivacyPolicyOnClick() => ViewModel.OpenPrivacyPolicy();

        /// <summary>
        /// Returns before touching the keyboard or the loader when any field fails validation.
        /// </summary>
        private async void SignUp()
        {
            if (!IsSignUpInfoValid()) return;

            try
            {
                // The keyboard is hidden before the request is awaited.
                KeyboardUtils.HideKeyboard(Activity);

                // The arguments go in the order email, first name, last name, password. The
                // confirm-password text is used only for validation.
                await ViewModel.SignUp(
                    _fldEmail.Text,
                    _fldFirstName.Text,
                    _fldLastName.Text,
                    _fldPassword.Text);
            }
            finally
            {
                // Runs whether ViewModel.SignUp completes or throws.
                Loader.Hide();
            }
        }

        /// <summary>
        /// Non-short-circuit '&amp;' runs every validator so all invalid fields show errors at
        /// once, including the confirm-password check.
        /// </summary>
        private bool IsSignUpInfoValid() => IsFirstNameValid()
                                            & IsLastNameValid()
                                            & IsEmailValid()
                                            & IsPasswordValid()
                                            & IsConfirmPasswordValid();

        #endregion

        #region Functional

        /// <summary>
        /// Unlike the sign-in screen there is no ErrorEnabled guard, so each keystroke or focus
        /// change in any field resets the colour and error of all five boxes.
        /// </summary>
        private void HideSignUpFormErrors()
        {
            // Black is the fallback used when the fragment has no Context.
            var color = Color.Black;

            if (Context != null)
            {
                var resColor = ContextCompat.GetColor(Context, Resource.Color.colorTextSecondary);
                color = new Color(resColor);
            }

            _fldFirstName.SetTextColor(color);
            _boxFirstName.ErrorEnabled = false;
            _boxFirstName.Error = string.Empty;

            _fldLastName.SetTextColor(color);
            _boxLastName.ErrorEnabled = false;
            _boxLastName.Error = string.Empty;

            _fldEmail.SetTextColor(color);
            _boxEmail.ErrorEnabled = false;
            _boxEmail.Error = string.Empty;

            _fldPassword.SetTextColor(color);
            _boxPassword.ErrorEnabled = false;
            _boxPassword.Error = string.Empty;

            _fldConfirmPassword.SetTextColor(color);
            _boxConfirmPassword.ErrorEnabled = false;
            _boxConfirmPassword.Error = string.Empty;
        }

        private void FldConfirmPasswordOnEditAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Done on the last field submits through the same SignUp path as the button.
            if (e.ActionId.Equals(ImeAction.Done))
            {
                SignUp();
            }
        }

        /// <summary>
        /// Adapts the view-model check to the single-text delegate that IsFieldValid takes. It
        /// reads the password field at validation time, so a password edited after the confirmation
        /// was typed is still compared against its current value.
        /// </summary>
        private (bool isValid, string errorMessage) IsConfirmPassValid(string text)
            => ViewModel.IsConfirmPassValid(text, _fldPassword.Text);

        #endregion

        /// <summary>
        /// Each check passes its own box, field and predicate, so each marks only its own field.
        /// </summary>
        private bool IsFirstNameValid() => TextFieldUtils.IsFieldValid(_boxFirstName, _fldFirstName, ViewModel.IsFirstName);

        private bool IsLastNameValid() => TextFieldUtils.IsFieldValid(_boxLastName, _fldLastName, ViewModel.IsLastName);

        private bool IsEmailValid() => TextFieldUtils.IsFieldValid(_boxEmail, _fldEmail, ViewModel.IsValidEmail);

        private bool IsPasswordValid() => TextFieldUtils.IsFieldValid(_boxPassword, _fldPassword, ViewModel.IsValidPassword);

        /// <summary>
        /// Passes the local IsConfirmPassValid adapter instead of a view-model method, because the
        /// check needs the password text as well.
        /// </summary>
        private bool IsConfirmPasswordValid() => TextFieldUtils.IsFieldValid(_boxConfirmPassword, _fldConfirmPassword, IsConfirmPassValid);
    }
}
