/*
 * Second step of password recovery: checks a PIN through the view model, allowing three wrong
 * tries before sending the user back. The confirm button and the keyboard Done action both run
 * CheckPinAndConfirm, which validates the field, awaits ConfirmPin and writes the message it
 * returns into the PIN layout's error. Setup and teardown follow the email step: widgets,
 * handlers, labels and stored PIN on create, handlers removed on destroy.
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
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Exceptions.Auth;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Utils;
using Google.Android.Material.TextField;

namespace Dormevel.Mobile.Droid.AL.Fragments.Auth.RestorePassword
{
    public sealed partial class RestorePasswordPinFragment : BaseFragment<RestorePasswordPinScreenViewModel>
    {
        const string Caller = nameof(RestorePasswordPinFragment);

        TextView _txtHeaderMessage;
        TextInputLayout _boxPin;
        EditText _fldPin;
        Button _btnConfirmPin;
        ImageButton _btnBack;
        FullScreenKeyboardUtil kbUtils;

        /// <summary>
        /// Количество попыток ввода pin (максимльно 3 попытки)
        /// </summary>
        private int _pinTryCount = 0;

        public static RestorePasswordPinFragment NewInstance() => new RestorePasswordPinFragment();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_restore_pass_pin, container, false);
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
            // Handlers are removed before the base teardown, releasing the references the widgets
            // hold to this fragment.
            UnregisterEvents();
            base.OnDestroyView();
        }

        void InitView(View rootView)
        {
            RegisterElements(rootView);
            RegisterEvents();
            TranslateView();
            BindDataToView();
        }

        void RegisterElements(View rootView)
        {
            _btnBack = rootView.FindViewById<ImageButton>(Resource.Id.fragment_restore_pass_pin_btnBack);
            _txtHeaderMessage = rootView.FindViewById<TextView>(Resource.Id.fragment_restore_pass_pin_txtHeaderMessage);
            _boxPin = rootView.FindViewById<TextInputLayout>(Resource.Id.fragment_restore_pass_pin_boxPin);
            _fldPin = rootView.FindViewById<EditText>(Resource.Id.fragment_restore_pass_pin_fldPin);
            _btnConfirmPin = rootView.FindViewById<Button>(Resource.Id.fragment_restore_pass_pin_btnConfirmPin);
        }
        void RegisterEvents()
        {
            _btnBack.Click += BackBtnClick;
            _btnConfirmPin.Click += BtnConfirmPinOnClick;

            _fldPin.TextChanged += FldPinOnTextChanged;
            _fldPin.EditorAction += FldPinOnEditorAction;
        }

        void UnregisterEvents()
        {
            _btnBack.Click -= BackBtnClick;
            _btnConfirmPin.Click -= BtnConfirmPinOnClick;

            _fldPin.TextChanged -= FldPinOnTextChanged;
            _fldPin.EditorAction -= FldPinOnEditorAction;
        }

        void TranslateView()
        {
            if (ViewModel == null) return;

            _txtHeaderMessage.Text = ViewModel.EnterPinStepHeaderText;
            _fldPin.Hint = ViewModel.EnterPinStepPinPlaceholder;
            _btnConfirmPin.Text = ViewModel.EnterPinStepButtonTitle;
        }

        void BindDataToView()
        {
            // Restores a PIN kept in the view model's reset model; null at any level clears the
            // field.
            _fldPin.Text = ViewModel?.CurrentResetModel?.Pin;
        }

        void BackBtnClick(object sender, EventArgs e) => ViewModel.NavigateBack();

        async void BtnConfirmPinOnClick(object sender, EventArgs eventArgs)
        {
            await CheckPinAndConfirm();
        }

        void FldPinOnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            // Runs only while an error is shown, so the first edit after a rejected PIN clears the
            // error and restores the normal text color, black when Context is null because the
            // fragment is detached.
            if (!_boxPin.ErrorEnabled) return;
            var textColor = Android.Graphics.Color.Black;

            if (Context != null)
            {
                var color = ContextCompat.GetColor(Context, Resource.Color.color_text_auth);
                textColor = new Android.Graphics.Color(color);
            }

            _fldPin.SetTextColor(textColor);
            _boxPin.Error = string.Empty;
            _boxPin.ErrorEnabled = false;
        }

        async void FldPinOnEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId.Equals(ImeAction.Done))
            {
                await CheckPinAndConfirm();
            }
        }

        private async Task<string> ConfirmPin(string pin)
        {
            try
            {
                KeyboardUtils.HideKeyboard(Activity);

                await this.ViewModel.ConfirmPin(pin);
            }
            catch (DormevelIncorectPinException fipe)
            {
                //3 попытки 
                if (_pinTryCount == 2)
                {
                    // The third wrong PIN reaches here with the count still at 2: a toast
                    // announces the tries are used up and the view model goes back.
                    AlertUtils.ShowToast(Android.App.Application.Context, AppStrings.Error_Pin_ResetPassword_Attempts_Ended);
                    this.ViewModel.GoBack();
                }

                // The count rises after the check, so the message reads 2, 1 and then 0 tries left
                // for the first, second and third wrong PIN.
                _pinTryCount++;
                Logger.Error($"{Caller}.{nameof(ConfirmPin)}()", fipe.Message, fipe);
                // The formatted tries-left text becomes the layout's error through
                // CheckPinAndConfirm.
                return string.Format(AppStrings.Error_Pin_Tries_Left, 3 - _pinTryCount);
            }
            catch (Exception ex)
            {
                // Only DormevelException and NetworkException are shown to the user as a toast;
                // any other exception is only logged.
                if (ex is DormevelException || ex is NetworkException)
                    AlertUtils.ShowToast(Activity, ex.Message);

                Logger.Error($"{Caller}.{nameof(ConfirmPin)}()", ex.Message, ex);
            }
            finally
            {
                // Runs on every path out of the try, including the return from the PIN catch, so
                // the loader is hidden after each check.
                Loader.Hide();
            }

            // Success and non-PIN failures give an empty message.
            return string.Empty;
        }

        private async Task CheckPinAndConfirm()
        {
            // Invalid input stops before the keyboard is hidden or the view model is called.
            if (!IsPinValid()) return;

            var errorMessage = await ConfirmPin(_fldPin.Text);
            // The error is set after every completed check, so a success or a non-PIN failure sets
            // empty error text.
            _boxPin.ErrorEnabled = true;
            _boxPin.Error = errorMessage;
        }

        /// <summary>
        /// Decided by TextFieldUtils with ViewModel.IsValidPin as the rule.
        /// </summary>
        private bool IsPinValid() => TextFieldUtils.IsFieldValid(_boxPin, _fldPin, ViewModel.IsValidPin);
    }
}
