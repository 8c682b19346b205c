/*
 * Shows the details of one passenger from an order. The screen reads the order id, passenger index
 * and owner type from the launching intent, hands them to a view model resolved from the IoC
 * container, and then fills a fixed set of labelled text views from that view model. Static label
 * texts are set once during creation, while values and section visibility are rebound on every
 * resume. Ticket numbers are drawn as separate tappable spans, and tapping one copies that number
 * to the clipboard. The view model is disposed and released when the activity is destroyed.
 */
using System.Linq;
using Android.Graphics;
using Android.Text;
using AndroidX.AppCompat.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Java.Lang;
using Exception = System.Exception;

namespace Dormevel.Mobile.Droid.AL.Screens
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using Core;
    using Core.AL.ViewModels;
    using Core.Resources;
    using AL.CustomUI;
    using Utils;
    using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
    using View = Android.Views.View;

    [Activity(Theme = "@style/DormevelTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public sealed class PassengerDetailsActivity : BaseActivity
    {
        /// <summary>
        /// Assigned in ResolveDependencies; InitData and BindDataToView dereference it, so it must
        /// be set before they run, and it is null after OnDestroy.
        /// </summary>
        private PassengerDetailsScreenViewModel _viewModel;
        private Toolbar _toolbar;
        private TextView _txtFullName;
        private TextView _txtTicketNumberLabel;
        private TextView _txtTicketNumber;
        private TextView _txtBirthdayLabel;
        private TextView _txtBirthday;
        private TextView _txtMealRequestLabel;
        private TextView _txtMealRequest;
        private TextView _txtSpecialAssistanceLabel;
        private TextView _txtSpecialAssistance;
        private TextView _txtSpeedyCheckInInfoLabel;
        private TextView _txtPassportNumberLabel;
        private TextView _txtPassportNumber;
        private TextView _txtPassportExpDateLabel;
        private TextView _txtPassportExpDate;
        private TextView _txtPassportCountryLabel;
        private TextView _txtPassportCountry;
        private TextView _txtNationalityLabel;
        private TextView _txtNationality;
        /// <summary>
        /// Despite its name, this holds the frequent flyer section label (txt_frequent_flyer_label)
        /// and receives the frequent flyer title; the redress and traveler fields below hold the
        /// airline account number and membership airline views.
        /// </summary>
        private TextView _txtTsaPassengerInformationLabel;
        private TextView _txtRedressNumberLabel;
        private TextView _txtRedressNumber;
        private TextView _txtTravelerNumberLabel;
        private TextView _txtTravelerNumber;
        private TextView _txtFooterInfo;
        /// <summary>
        /// Whole-section containers whose visibility is switched in BindDataToView instead of
        /// setting each view's visibility.
        /// </summary>
        private Android.Widget.LinearLayout _boxSpeedyCheckInInfo;
        private Android.Widget.LinearLayout _boxFrequentFlyer;

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The layout must be set before InitView, because every FindViewById call there looks
            // up views in this content.
            SetContentView(Resource.Layout.activity_passenger_details);

            // InitData runs first so the view model is initialised before any view setup; values
            // are bound not here but in OnResume, which follows OnCreate in the lifecycle.
            InitData();
            InitView();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Binding on each resume, not only on creation, refreshes the values whenever the
            // activity returns to the foreground.
            BindDataToView();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // The null-conditional call tolerates a view model that was never resolved; the
            // reference is then dropped so the disposed instance is no longer held by the
            // activity.
            _viewModel?.Dispose();
            _viewModel = null;
        }

        private void InitData()
        {
            // Missing extras fall back to defaults: a null order id, passenger index 0, and an
            // owner type cast from -1, which C# allows even when no enum member has that value.
            string orderId = Intent.GetStringExtra(AppConstants.ExtrasId.OrderId);
            int passengerIndex = Intent.GetIntExtra(AppConstants.ExtrasId.PassengerIndex, 0);
            var ownerType = (OwnerTypeEnum)Intent.GetIntExtra(AppConstants.ExtrasId.OwnerType, -1);

            _viewModel.Init(orderId, passengerIndex, ownerType);
        }

        private void InitView()
        {
            RegisterElements();
            RegisterEvents();
            TranslateView();
        }

        private void RegisterElements()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(_toolbar);
            // Shows the up arrow in the toolbar; its clicks arrive through NavigationClick, wired
            // in RegisterEvents to act like the back button.
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _txtFullName = FindViewById<TextView>(Resource.Id.txt_full_name);
            _txtTicketNumberLabel = FindViewById<TextView>(Resource.Id.txt_ticket_number_label);
            _txtTicketNumber = FindViewById<TextView>(Resource.Id.txt_ticket_number);
            _txtBirthdayLabel = FindViewById<TextView>(Resource.Id.txt_birthday_label);
            _txtBirthday = FindViewById<TextView>(Resource.Id.txt_birthday);
            _txtMealRequestLabel = FindViewById<TextView>(Resource.Id.txt_meal_request_label);
            _txtMealRequest = FindViewById<TextView>(Resource.Id.txt_meal_request);
            _txtSpecialAssistanceLabel = FindViewById<TextView>(Resource.Id.txt_special_assistance_label);
            _txtSpecialAssistance = FindViewById<TextView>(Resource.Id.txt_special_assistance);
            _txtSpeedyCheckInInfoLabel = FindViewById<TextView>(Resource.Id.txt_speedy_check_in_info_label);
            _txtPassportNumberLabel = FindViewById<TextView>(Resource.Id.txt_passport_number_label);
            _txtPassportNumber = FindViewById<TextView>(Resource.Id.txt_passport_number);
            _txtPassportExpDateLabel = FindViewById<TextView>(Resource.Id.txt_passport_exp_date_label);
            _txtPassportExpDate = FindViewById<TextView>(Resource.Id.txt_passport_exp_date);
            _txtPassportCountryLabel = FindViewById<TextView>(Resource.Id.txt_passport_country_label);
            _txtPassportCountry = FindViewById<TextView>(Resource.Id.txt_passport_country);
            _txtNationalityLabel = FindViewById<TextView>(Resource.Id.txt_nationality_label);
            _txtNationality = FindViewById<TextView>(Resource.Id.txt_nationality);
            _txtTsaPassengerInformationLabel = FindViewById<TextView>(Resource.Id.txt_frequent_flyer_label);
            _txtRedressNumberLabel = FindViewById<TextView>(Resource.Id.txt_airline_account_number_label);
            _txtRedressNumber = FindViewById<TextView>(Resource.Id.txt_airline_account_number);
            _txtTravelerNumberLabel = FindViewById<TextView>(Resource.Id.txt_membership_airline_label);
            _txtTravelerNumber = FindViewById<TextView>(Resource.Id.txt_membership_airline);
            _txtFooterInfo = FindViewById<TextView>(Resource.Id.txt_footer_info);
            _boxSpeedyCheckInInfo = FindViewById<Android.Widget.LinearLayout>(Resource.Id.box_speedy_check_in_info);
            _boxFrequentFlyer = FindViewById<Android.Widget.LinearLayout>(Resource.Id.box_frequent_flyer);
        }

        private void RegisterEvents()
        {
            _toolbar.NavigationClick += ToolbarNavigationClick;
        }

        /// <summary>
        /// Sets only the fixed, localised label texts; the full name view has no label and gets its
        /// text in BindDataToView.
        /// </summary>
        public void TranslateView()
        {
            SupportActionBar.Title = AppStrings.PassengerDetails_Screen_Title;
            _txtTicketNumberLabel.Text = AppStrings.PassengerDetails_TicketNumberTxt_Title;
            _txtBirthdayLabel.Text = AppStrings.PassengerDetails_BirthdayTxt_Title;
            _txtMealRequestLabel.Text = AppStrings.PassengerDetails_MealRequestTxt_Title;
            _txtSpecialAssistanceLabel.Text = AppStrings.PassengerDetails_SpecialAssistanceTxt_Title;
            _txtSpeedyCheckInInfoLabel.Text = AppStrings.PassengerDetails_SpeedyCheckInInfoTxt_Title;
            _txtPassportNumberLabel.Text = AppStrings.PassengerDetails_PassportNumberTxt_Title;
            _txtPassportExpDateLabel.Text = AppStrings.PassengerDetails_PassportExpDateTxt_Title;
            _txtPassportCountryLabel.Text = AppStrings.PassengerDetails_PassportIssuingCountryTxt_Title;
            _txtNationalityLabel.Text = AppStrings.PassengerDetails_NationalityTxt_Title;
            _txtTsaPassengerInformationLabel.Text = AppStrings.PassengerDetails_FrequentFlyer_Title;
            _txtRedressNumberLabel.Text = AppStrings.PassengerDetails_AirlineAccountNumber_Title;
            _txtTravelerNumberLabel.Text = AppStrings.PassengerDetails_MembershipAirline_Title;
            _txtFooterInfo.Text = AppStrings.PassengerDetails_FooterInfoTxt_Title;
        }

        private void BindDataToView()
        {
            _txtFullName.Text = _viewModel.FullName;
            BindTicketNumbersClickable();
            _txtBirthday.Text = _viewModel.Birthday.NotEmpty();

            // Chained assignment gives the label and the value the same visibility; Gone, unlike
            // Invisible, also removes the space they would take. The value text is set even when
            // hidden.
            _txtMealRequestLabel.Visibility = _txtMealRequest.Visibility = _viewModel.IsMealRequestSectionVisible ? ViewStates.Visible : ViewStates.Gone;
            _txtMealRequest.Text = _viewModel.MealRequest.NotEmpty();

            _txtSpecialAssistanceLabel.Visibility = _txtSpecialAssistance.Visibility = _viewModel.IsSpecialAssistanceSectionVisible ? ViewStates.Visible : ViewStates.Gone;
            _txtSpecialAssistance.Text = _viewModel.SpecialAssistance.NotEmpty();

            _boxSpeedyCheckInInfo.Visibility = _viewModel.IsSpeedyCheckSectionVisible ? ViewStates.Visible : ViewStates.Gone;

            // These values are prefixed with a single space, unlike the birthday, meal and
            // assistance values, so the space is part of the displayed text.
            _txtPassportNumber.Text = " " + _viewModel.PassportNumber.NotEmpty();
            _txtPassportExpDate.Text = " " + _viewModel.PassportExpirationDate.NotEmpty();
            _txtPassportCountry.Text = " " + _viewModel.PassportCountry.NotEmpty();
            _txtNationality.Text = " " + _viewModel.Nationality.NotEmpty();

            // The frequent flyer box is shown or hidden as one unit, while its two values below
            // are filled either way.
            _boxFrequentFlyer.Visibility = _viewModel.IsFrequentFlyerSectionVisible ? ViewStates.Visible : ViewStates.Gone;
            _txtRedressNumber.Text = " " + _viewModel.AirlineAccountNumber.NotEmpty();
            _txtTravelerNumber.Text = " " + _viewModel.MembershipAirline.NotEmpty();
        }

        private void BindTicketNumbersClickable()
        {
            string[] ticketNumbers = _viewModel.TicketNumbersArray;
            // Null and empty arrays both fall back to the default empty value, set as plain text
            // with no clickable spans.
            if (ticketNumbers == null || !ticketNumbers.Any())
            {
                _txtTicketNumber.Text = AppStrings.DefaultEmptyValue;
                return;
            }

            // Starts from an empty spanned string and appends one piece per ticket, so each piece
            // keeps its own click span.
            var ticketNumbersTextSpan = new SpannedString(string.Empty);
            for (int i = 0; i < _viewModel.TicketNumbersArray.Length; i++)
            {
                string ticketNumber = _viewModel.TicketNumbersArray[i];
                bool isTicketNumberNotLast = i < _viewModel.TicketNumbersArray.Length - 1;
                // Every ticket but the last gets a trailing comma, and every ticket gets a
                // trailing space. For ["A1", "B2"] the pieces are "A1, " and "B2 ", giving "A1, B2
                // ".
                var ticketNumberTextSpan = new SpannableString($"{ticketNumber}{(isTicketNumberNotLast ? "," : string.Empty)} ");

                // ticketNumber is declared inside the loop body, so each lambda captures its own
                // variable, and tapping a span copies that span's number rather than the last one.
                var ticketNumberTextClickable = new CustomClickableSpan(v => CopyTextToClipboard(ticketNumber));
                // The clickable range stops before the separator: 2 characters are left out for
                // comma plus space, 1 for the last ticket's space. For "A1, " (length 4) the span
                // covers 0..2, i.e. "A1"; for "B2 " (length 3) it also covers 0..2.
                // ExclusiveExclusive keeps text inserted at either edge out of the span.
                ticketNumberTextSpan.SetSpan(ticketNumberTextClickable, 0, ticketNumberTextSpan.Length() - (isTicketNumberNotLast ? 2 : 1), SpanTypes.ExclusiveExclusive);
                // ConcatFormatted keeps the spans of its inputs and returns a character sequence,
                // which is cast back to SpannedString for the next iteration.
                ticketNumbersTextSpan = (SpannedString)TextUtils.ConcatFormatted(ticketNumbersTextSpan, ticketNumberTextSpan);
            }

            // Without LinkMovementMethod a TextView does not pass taps to ClickableSpan objects,
            // so the copy callbacks would never fire.
            _txtTicketNumber.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
            _txtTicketNumber.TextFormatted = ticketNumbersTextSpan;
        }

        private void ToolbarNavigationClick(object sender, Toolbar.NavigationClickEventArgs e)
        {
            // The toolbar up arrow behaves exactly like the system back button.
            OnBackPressed();
        }

        protected override void ResolveDependencies()
        {
            base.ResolveDependencies();

            // The view model comes from the container rather than being built here; InitData
            // relies on this assignment having already happened.
            _viewModel = App.IoCContainer.Resolve<PassengerDetailsScreenViewModel>();
        }
    }
}
