/*
 * Lets a user confirm account linking by entering a PIN. The Done key or the submit button
 * validates the field, then VerifyPin checks API reachability and passes the view model's auth
 * user model and email, plus the trimmed PIN, to AuthManager.VerifyLinkingPin. Wrong PINs are
 * counted on the view model, and the count goes into the saved-instance bundle and is read back so
 * recreation doesn't reset it. Reaching MaxTriesNumber sends the user back, other failures become
 * toasts, and the loader is hidden after each attempt that passes the reachability check.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Exceptions.Auth;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Utils;
using System;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Droid.AL.Fragments.Auth
{
    using static Dormevel.Mobile.Core.GlobalConstants;
    using Google.Android.Material.TextField;

    public sealed partial class AuthLinkFragment : BaseFragment<AuthLinkScreenViewModel>
    {
        private const string Caller = "AuthLinkFragment";

        /// <summary>
        /// Bundle key for the failed-attempt count, shared by OnSaveInstanceState and RestoreState.
        /// </summary>
        private const string NumberOfAttempts = "NUMBER-OF-ATTEMPTS";

        public static AuthLinkFragment NewInstance() => new AuthLinkFragment();

        private TextInputLayout _boxPin;
        private EditText _fldPin;
        private Button _btnConfirmPin;
        private ImageButton _btnBack;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            => inflater.Inflate(Resource.Layout.auth_link, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Restoring before InitView puts the counter back before any handler is attached that
            // could raise it.
            RestoreState(savedInstanceState);
            InitView();
        }

        public override void OnDestroyView()
        {
            // Detaching here pairs with RegisterEvents in OnViewCreated, so handlers are not left
            // on the widgets of a destroyed view.
            UnregisterEvents();
            base.OnDestroyView();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt(NumberOfAttempts, ViewModel.FailedAttemptsVerifyPin);
        }

        private void RestoreState(Bundle savedInstanceState)
        {
            if (savedInstanceState != null)
            {
                // GetInt yields 0 when the key is absent, so such a bundle starts the count from
                // zero.
                ViewModel.FailedAttemptsVerifyPin = savedInstanceState.GetInt(NumberOfAttempts);
            }
        }

        #region init

        private void InitView()
        {
            RegisterElements();
            RegisterEvents();
            TranslateView();
        }

        private void RegisterElements()
        {
            _btnBack = View.FindViewById<ImageButton>(Resource.Id.ButtonGoBack);
            _boxPin = View.FindViewById<TextInputLayout>(Resource.Id.FieldBoxPin);
            _fldPin = View.FindViewById<EditText>(Resource.Id.FieldPin);
            _btnConfirmPin = View.FindViewById<Button>(Resource.Id.ButtonSubmit);
        }

        #endregion

        #region events

        private void RegisterEvents()
        {
            _btnBack.Click += BackBtnClick;
            _btnConfirmPin.Click += BtnConfirmPinOnClick;
            _fldPin.EditorAction += FldPinOnEditorAction;
        }

        private void UnregisterEvents()
        {
            _btnBack.Click -= BackBtnClick;
            _btnConfirmPin.Click -= BtnConfirmPinOnClick;
            _fldPin.EditorAction -= FldPinOnEditorAction;
        }

        #endregion

        #region TranslateView

        public void TranslateView()
        {
            View.FindViewById<TextView>(Resource.Id.PinTitle).Text = ViewModel.HeaderMessage;
            _fldPin.Hint = ViewModel.PinPlaceholder;
            _btnConfirmPin.Text = ViewModel.ConfirmPinBtnTitle;
        }

        #endregion

        #region CallbackDefinition

        #region View2ViewModel

        private void BackBtnClick(object sender, EventArgs e) => ViewModel.NavigateBack();

        private async void BtnConfirmPinOnClick(object sender, EventArgs eventArgs) =>
            await CheckValidityAndVerifyPin();

        private async void FldPinOnEditorAction(object _, TextView.EditorActionEventArgs e)
        {
            // Only the Done IME action submits the PIN.
            if (e.ActionId.Equals(Android.Views.InputMethods.ImeAction.Done))
            {
                await CheckValidityAndVerifyPin();
            }
        }

        private async Task CheckValidityAndVerifyPin()
        {
            // Validation runs before any network check, so a PIN the view model rejects never
            // reaches AuthManager.
            if (!IsPinValid()) return;

            await VerifyPin();
        }

        #endregion

        #region ViewModel2View

        private async Task VerifyPin()
        {
            // When the API is unreachable, the method returns before the try block, so the finally
            // that hides the loader is not reached on that path.
            if (!await
                    ViewModel.ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.DialogWithoutTimeout))
                return;
            try
            {
                KeyboardUtils.HideKeyboard(Activity);
                await AuthManager.VerifyLinkingPin((IAuthenticationUserModel) ViewModel.AuthUserModel,
                    ViewModel.Email, _fldPin.Text.Trim());
            }
            catch (DormevelIncorectPinException fipe)
            {
                Logger.Error($"{Caller}.{nameof(VerifyPin)}()", fipe.Message);

                // Example: with MaxTriesNumber 3, the first wrong PIN sets the count to 1 and
                // shows 2 tries left with red text. The third makes it 3, which meets the limit,
                // so a toast appears and the screen navigates back.
                ViewModel.FailedAttemptsVerifyPin += 1;
                if (ViewModel.FailedAttemptsVerifyPin >= ViewModel.MaxTriesNumber)
                {
                    AlertUtils.ShowToast(Activity, AppStrings.Error_Pin_Linking_Attempts_Ended,
                        GravityFlags.Center, ToastLength.Long);
                    ViewModel.NavigateBack();
                }
                else
                {
                    _boxPin.Error = string.Format(
                        AppStrings.Error_Pin_Tries_Left,
                        ViewModel.MaxTriesNumber - ViewModel.FailedAttemptsVerifyPin);
                    _fldPin.SetTextColor(Android.Graphics.Color.ParseColor(Color.Red));
                }
            }
            catch (Exception ex)
            {
                // The incorrect-PIN catch above takes precedence, and this block sorts the rest.
                // Timeout and network errors show their own message and stay on screen.
                // Too-many-attempts shows its message and leaves the screen. Anything else shows
                // the generic unexpected-error text.
                if (ex is DormevelPinTimeoutException || ex is NetworkException)
                    LogExceptionAndShowMessage(ex, ex.Message);
                else if (ex is DormevelTooManyAttemptsException)
                {
                    LogExceptionAndShowMessage(ex, ex.Message);
                    ViewModel.NavigateBack();
                }
                else
                    LogExceptionAndShowMessage(ex, AppStrings.Error_Unexpected);
            }
            finally
            {
                Loader.Hide();
            }
        }

        #endregion ViewModel2View

        #region Private

        private void LogExceptionAndShowMessage(Exception ex, string message)
        {
            // Every error is tagged with VerifyPin as its source because that is the only method
            // that calls this helper.
            Logger.Error($"{Caller}.{nameof(VerifyPin)}()", ex.Message, ex);
            AlertUtils.ShowToast(Activity, message, GravityFlags.Center, ToastLength.Long);
        }

        #endregion Private
        #endregion

        /// <summary>
        /// Gates submission on the view model's IsValidPin rule, applied through TextFieldUtils
        /// with both the layout box and the field.
        /// </summary>
        private bool IsPinValid() => TextFieldUtils.IsFieldValid(_boxPin, _fldPin, ViewModel.IsValidPin);
    }
}
