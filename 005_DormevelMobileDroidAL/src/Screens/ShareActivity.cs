/*
 * Lets the user share a trip, or a single flight of it, by entering recipient emails and a contact
 * phone number. The launching intent supplies an order id and an optional leg number. When a leg
 * number is present, labels and content switch from whole-trip to flight wording. Pressing share
 * validates both fields through the view model and checks that the API is reachable. It then calls
 * ShareTrip while a loader is shown and a flag blocks repeated presses. A field's error state, set
 * during validation, is cleared as soon as the user edits that field.
 */
using Android.Graphics;
using AndroidX.AppCompat.Widget;
using AndroidX.CoordinatorLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Droid.AL.Contracts;
using Dormevel.Mobile.Droid.AL.Utils;
using Google.Android.Material.TextField;
using TinyIoC;
using Exception = System.Exception;

namespace Dormevel.Mobile.Droid.AL.Screens
{
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using Core;
    using Core.Resources;
    using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
    using View = Android.Views.View;

    [Activity(Theme = "@style/DormevelTheme", NoHistory = false, ScreenOrientation = ScreenOrientation.Portrait)]
    public class ShareActivity : BaseActivity, ISnackBarContainer
    {
        /// <summary>
        /// True only while ShareTrip is awaited, so repeated taps during the request return early.
        /// </summary>
        private bool _isSharing;
        private ShareScreenViewModel _viewModel;
        private Toolbar _toolbar;
        private CoordinatorLayout _boxRoot;
        private TextView _txtContent;
        private TextView _txtEmailsLabel;
        private TextInputLayout _boxEmails;
        private EditText _fldEmails;
        private TextView _fldEmailsFormatDescription;
        private TextView _txtContactLabel;
        private TextInputLayout _boxContact;
        private EditText _fldContact;
        private Button _btnShare;

        /// <summary>
        /// Root layout handed out through ISnackBarContainer as the parent for snackbars.
        /// </summary>
        public View SnackBarContainer => _boxRoot;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_share);
            // InitData must come before InitView, because TranslateView and BindDataToView read
            // LegNumber, which GetExtras sets.
            InitData();
            InitView();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            _viewModel?.Dispose();
        }

        private void InitData()
        {
            GetExtras();

            // Init runs only after OrderId and LegNumber have been assigned from the extras.
            _viewModel.Init();
        }

        private void GetExtras()
        {
            // The extras bundle itself is required, but each key is optional; with no leg number,
            // LegNumber has no value and whole-trip wording is chosen.
            if (Intent.Extras == null)
                throw new System.ArgumentNullException();

            if (Intent.Extras.ContainsKey(AppConstants.ExtrasId.OrderId))
            {
                _viewModel.OrderId = Intent.Extras.GetString(AppConstants.ExtrasId.OrderId);
            }

            if (Intent.Extras.ContainsKey(AppConstants.ExtrasId.LegNumber))
            {
                _viewModel.LegNumber = Intent.Extras.GetInt(AppConstants.ExtrasId.LegNumber);
            }
        }

        private void InitView()
        {
            RegisterElements();
            RegisterEvents();
            TranslateView();
            BindDataToView();
        }

        private void RegisterElements()
        {
            _boxRoot = FindViewById<CoordinatorLayout>(Resource.Id.box_root);
            _txtContent = FindViewById<TextView>(Resource.Id.txt_content);

            _txtEmailsLabel = FindViewById<TextView>(Resource.Id.txt_emails_label);
            _boxEmails = FindViewById<TextInputLayout>(Resource.Id.box_emails);
            _fldEmails = FindViewById<EditText>(Resource.Id.fld_emails);
            _fldEmailsFormatDescription = FindViewById<TextView>(Resource.Id.fld_emails_format_description);

            _txtContactLabel = FindViewById<TextView>(Resource.Id.txt_contact_label);
            _boxContact = FindViewById<TextInputLayout>(Resource.Id.box_contact);
            _fldContact = FindViewById<EditText>(Resource.Id.fld_contact);

            _btnShare = FindViewById<Button>(Resource.Id.btn_share);
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
        }

        private void RegisterEvents()
        {
            _toolbar.NavigationClick += ToolbarNavigationClick;
            _fldEmails.TextChanged += FldEmailsOnTextChanged;
            _fldContact.TextChanged += FldContactOnTextChanged;
            _btnShare.Click += BtnShareClick;
        }

        public void TranslateView()
        {
            _txtEmailsLabel.Text = _viewModel.LegNumber.HasValue
                ? AppStrings.ShareScreen_Flight_EmailsInput_Label
                : AppStrings.ShareScreen_Trip_EmailsInput_Label;
            _fldEmails.Hint = AppStrings.ShareScreen_EmailsInput_Placeholder;
            // The format description uses the trip string for both flight and trip sharing.
            _fldEmailsFormatDescription.Text = AppStrings.ShareScreen_Trip_EmailsInput_FormatDescription;

            _txtContactLabel.Text = AppStrings.ShareScreen_ContactPhone_Label;
            _fldContact.Hint = AppStrings.ShareScreen_ContactPhone_Placeholder;

            _btnShare.Text = AppStrings.ShareScreen_ShareButton_Title;
        }

        private void BindDataToView()
        {
            SupportActionBar.Title = _viewModel.ScreenTitle;
            _txtContent.Text = _viewModel.LegNumber.HasValue ? _viewModel.ShareFlightContent : _viewModel.ShareEntireTripContent;
        }

        private void ToolbarNavigationClick(object sender, Toolbar.NavigationClickEventArgs e)
        {
            OnBackPressed();
        }

        private async void BtnShareClick(object sender, System.EventArgs eventArgs)
        {
            // The single | runs both validators, so both fields show their errors at once; with ||
            // a bad email would hide a phone error. If both fail, the contact box requests focus
            // last and keeps it. The _isSharing check comes after validation, so errors still
            // appear while a share is running.
            if (!IsEmailsValid() | !IsContactValid() || _isSharing)
                return;

            // The loader is shown before the reachability check, which sits outside the try block,
            // so that early return has to hide the loader itself.
            Loader.Show(AppStrings.Loader_Processing);

            if (!await _viewModel.ConnectionHelper.CheckIsApiReachableWithAlarm())
            {
                Loader.Hide();
                return;
            }

            try
            {
                // The flag is set inside try so the finally block clears it whatever ShareTrip
                // throws.
                _isSharing = true;

                string message = await _viewModel.ShareTrip(_fldContact.Text, _fldEmails.Text);

                // Only a non-empty message opens the dialog, whose OK button finishes the
                // activity; otherwise the screen stays open.
                if (!string.IsNullOrEmpty(message))
                {
                    DialogUtils.ShowOkDialog(SupportActionBar.Title, message, AppStrings.Message_Ok, 
                        (o, args) => Finish());
                }
            }
            catch (DormevelOrderNotFoundException fonfe)
            {
                // An order-not-found error shows its own message to the user; any other exception
                // falls through to the generic message below.
                Logger.Error($"{nameof(ShareActivity)}.{nameof(BtnShareClick)}()", fonfe.Message, fonfe);
                AlertUtils.ShowToast(this, fonfe.Message);
            }
            catch (Exception ex)
            {
                Logger.Error($"{nameof(ShareActivity)}.{nameof(BtnShareClick)}()", ex.Message, ex);
                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message);
            }
            finally
            {
                _isSharing = false;
                Loader.Hide();
            }
        }

        private void FldEmailsOnTextChanged(object sender, Android.Text.TextChangedEventArgs textChangedEventArgs)
        {
            // Acts only while the field is in its error state: the first edit restores the normal
            // text colour and clears the error text.
            if (!_boxEmails.ErrorEnabled)
                return;

            _fldEmails.SetTextColor(Color.ParseColor("#333333"));
            _boxEmails.Error = string.Empty;
        }

        private void FldContactOnTextChanged(object sender, Android.Text.TextChangedEventArgs textChangedEventArgs)
        {
            if (!_boxContact.ErrorEnabled)
                return;

            _fldContact.SetTextColor(Color.ParseColor("#333333"));
            _boxContact.Error = string.Empty;
        }

        private void FldContactOnFocusChange(object sender, View.FocusChangeEventArgs focusChangeEventArgs)
        {
            string phoneNumberOnFocusChanged = focusChangeEventArgs.HasFocus
                ? _fldContact.Text.Length == 0 ? "+" : _fldContact.Text
                : _fldContact.Text.Length == 1 ? string.Empty : _fldContact.Text;

            _fldContact.Text = phoneNumberOnFocusChanged;
        }

        protected override void ResolveDependencies()
        {
            base.ResolveDependencies();

            var iocContainer = App.IoCContainer;

            // Built directly from four resolved managers instead of resolving the view model from
            // the container.
            _viewModel = new ShareScreenViewModel(
                iocContainer.Resolve<ISharedTripManager>(),
                iocContainer.Resolve<IOrderManager>(),
                iocContainer.Resolve<IContentManager>(),
                iocContainer.Resolve<IAuthenticationManager>());
        }

        private bool IsEmailsValid()
        {
            // A null or empty result from the view model means the input is valid.
            string validationError = _viewModel.ValidateEmails(_fldEmails.Text);

            if (string.IsNullOrEmpty(validationError))
            {
                // Clearing only the text leaves ErrorEnabled as it was, so FldEmailsOnTextChanged
                // may keep acting on later edits.
                _boxEmails.Error = string.Empty;
                return true;
            }

            // Focus and red text mark the invalid field; setting Error shows the message under the
            // box and turns its error state on.
            _boxEmails.RequestFocus();
            _fldEmails.SetTextColor(Color.ParseColor(GlobalConstants.Color.Red));

            _boxEmails.Error = validationError;
            return false;
        }

        private bool IsContactValid()
        {
            string validationError = _viewModel.ValidatePhoneNumber(_fldContact.Text);

            if (string.IsNullOrEmpty(validationError))
            {
                // With the error state off, FldContactOnTextChanged returns early until validation
                // fails again.
                _boxContact.ErrorEnabled = false;
                return true;
            }

            _boxContact.RequestFocus();
            _fldContact.SetTextColor(Color.ParseColor(GlobalConstants.Color.Red));

            _boxContact.Error = validationError;
            return false;
        }
    }
}
