/*
 * Builds the customer support screen from view model texts, and the phone and email buttons open
 * the system dialer or a mail app chooser. The FAQ, quick-help, change-trip and back actions are
 * passed on to the view model. While its view exists, the fragment registers itself as the view
 * model's SupportScreenHelper, so the view model can open trip details through
 * NavigateToTripDetails. Between OnStart and OnStop it also listens for UpdateContentFinished and
 * then refills the phone number and business hours. The manage-trips section is shown or hidden by
 * ManageTripsSectionVisible, both at creation and whenever that property changes.
 */
using System;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Droid.AL.Screens;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Dormevel.Mobile.Droid.AL.Fragments
{
    /// <summary>
    /// ISupportScreenHelper is attached in InitView and detached in OnDestroyView, tying the view
    /// model's callbacks to this view's lifetime.
    /// </summary>
    public class SupportFragment : BaseFragment<SupportScreenViewModel>, ISupportScreenHelper
    {
        private Toolbar _toolbar;
        private Button _btnPhone;
        private Button _btnEmailContact;
        private Button _btnQuickHelpForm;
        private Button _btnCheckFAQ;
        private Button _btnChangeTrip;
        private TextView _txtEmailSupportTime;
        private TextView _txtEmailSupport;
        private TextView _title;
        private TextView _txtManageTrips;
        private ImageView _imgEmailSupport;
        private ImageView _imgPhoneSupport;
        private ImageView _imgBackIcon;
        /// <summary>
        /// Wraps the manage-trips title and change-trip button so the whole section can be hidden
        /// at once.
        /// </summary>
        private AndroidX.ConstraintLayout.Widget.ConstraintLayout _manageTripsContainer;

        #region Lifecycle

        public static SupportFragment NewInstance()
        {
            var fragment = new SupportFragment();
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_support, container, false);

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The later steps use the fields filled here, so this must run first; events are
            // hooked last, once every view has its content.
            RegisterElements();
            InitView();
            TranslateView();
            BindDataToView();
            BindManageTripsSection();

            // InsetAppliersOld insetAppliers of the base class are applied always after the OnViewCreated method.
            // We need to apply result of that insetAppliers one more time after we set dynamic content.
            _toolbar.RequestApplyInsets();
            RegisterEvents();
        }

        public override void OnStart()
        {
            base.OnStart();
            
            // Subscribed only while started, so content updates arriving while stopped do not
            // rebind the view.
            ViewModel.UpdateContentFinished += ViewModelOnUpdateContentFinished;
        }

        public override void OnStop()
        {
            base.OnStop();
            ViewModel.UpdateContentFinished -= ViewModelOnUpdateContentFinished;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            UnregisterEvents();
            // Detaching the helper stops the view model from starting activities through this
            // fragment after its view is gone.
            ViewModel.SupportScreenHelper = null;
        }

        protected override ViewOffsetInfo[] GetViewOffsetsInfo()
        {
            // The toolbar takes the inset as padding, so its background extends under the status
            // bar while its content moves below it.
            return new[]
            {
                new ViewOffsetInfo(Resource.Id.toolbar, InsetApplier.OffsetType.Padding, InsetApplier.OffsetType.None)
            };
        }

        #endregion

        #region Implementations

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only ManageTripsSectionVisible is handled here; other texts are set once in
            // OnViewCreated or refreshed via UpdateContentFinished.
            switch (propertyName)
            {
                case nameof(ViewModel.ManageTripsSectionVisible):
                    BindManageTripsSection();
                    break;
            }
        }

        #endregion

        #region Controls

        private void RegisterElements()
        {
            _btnPhone = View.FindViewById(Resource.Id.btn_phone).JavaCast<Button>();
            _btnEmailContact = View.FindViewById(Resource.Id.btn_email_contact).JavaCast<Button>();
            _toolbar = View.FindViewById(Resource.Id.toolbar).JavaCast<Toolbar>();
            _btnQuickHelpForm = View.FindViewById(Resource.Id.btn_quick_help_form).JavaCast<Button>();
            _btnCheckFAQ = View.FindViewById(Resource.Id.btn_check_faq).JavaCast<Button>();
            _txtEmailSupportTime = View.FindViewById(Resource.Id.txt_email_support_time).JavaCast<TextView>();
            _txtEmailSupport = View.FindViewById(Resource.Id.txt_email_support).JavaCast<TextView>();
            _imgEmailSupport = View.FindViewById(Resource.Id.img_email_support).JavaCast<ImageView>();
            _imgPhoneSupport = View.FindViewById(Resource.Id.img_phone_support).JavaCast<ImageView>();
            _title = View.FindViewById(Resource.Id.title).JavaCast<TextView>();
            _imgBackIcon = View.FindViewById(Resource.Id.imgBackIcon).JavaCast<ImageView>();
            _txtManageTrips = View.FindViewById(Resource.Id.txt_manage_trips).JavaCast<TextView>();
            _btnChangeTrip = View.FindViewById(Resource.Id.btn_change_trip).JavaCast<Button>();
            _manageTripsContainer = View.FindViewById(Resource.Id.manage_trips_container).JavaCast<AndroidX.ConstraintLayout.Widget.ConstraintLayout>();
        }

        private void InitView()
        {
            var arrow = ContextCompat.GetDrawable(Context, Resource.Drawable.general_next_btn_ic);
            // The drawable is wrapped and mutated so the pink tint applies to this copy and not to
            // other users of the same resource.
            var wrapedArrow = AndroidX.Core.Graphics.Drawable.DrawableCompat.Wrap(arrow);

            wrapedArrow.Mutate();
            wrapedArrow.InvalidateSelf();

            AndroidX.Core.Graphics.Drawable.DrawableCompat.SetTint(wrapedArrow, ContextCompat.GetColor(Context, Resource.Color.pink));

            // The same tinted arrow instance is placed at the end side of both buttons.
            _btnCheckFAQ.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, wrapedArrow, null);
            _btnQuickHelpForm.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, wrapedArrow, null);

            // Lets the view model call back into this fragment; it is cleared in OnDestroyView.
            ViewModel.SupportScreenHelper = this;
        }

        private void RegisterEvents()
        {
            _btnPhone.Click += BtnPhoneOnClick;
            _btnEmailContact.Click += BtnEmailContactOnClick;
            _toolbar.NavigationClick += OnNavigationClick;
            _btnCheckFAQ.Click += OnCheckFAQButtonClick;
            _btnQuickHelpForm.Click += OnQuickHelpFormButtonClick;
            _imgBackIcon.Click += OnBackIconClick;
            _btnChangeTrip.Click += OnChangeTripButtonClick;
        }

        private void UnregisterEvents()
        {
            _btnPhone.Click -= BtnPhoneOnClick;
            _btnEmailContact.Click -= BtnEmailContactOnClick;
            _toolbar.NavigationClick -= OnNavigationClick;
            _btnCheckFAQ.Click -= OnCheckFAQButtonClick;
            _btnQuickHelpForm.Click -= OnQuickHelpFormButtonClick;
            _imgBackIcon.Click -= OnBackIconClick;
            _btnChangeTrip.Click -= OnChangeTripButtonClick;
        }

        private void TranslateView()
        {
            // Titles are set once here; the matching hour values are filled by BindDataToView.
            View.FindViewById<TextView>(Resource.Id.lbl_bussines_day).Text = $"{ViewModel.WorkingDaysTitle} ";
            View.FindViewById<TextView>(Resource.Id.lbl_bussines_friday).Text = $"{ViewModel.SaturdayTitle} ";
            View.FindViewById<TextView>(Resource.Id.sunday_holiday_hours).Text = ViewModel.HolidaysTitle;

            _btnEmailContact.Text = ViewModel.SupportByEmailButtonTitle;
            _title.Text = ViewModel.CustomerSupportTitle;
            _btnCheckFAQ.Text = ViewModel.CheckFAQButtonTitle;
            _btnQuickHelpForm.Text = ViewModel.QuickHelpFormButtonTitle;
            _txtEmailSupport.Text = ViewModel.EmailSupportText;
            _txtEmailSupportTime.Text = ViewModel.EmailSupportTimeText;
        }

        private void BindDataToView()
        {
            // Holds only values that can change on content updates, because
            // ViewModelOnUpdateContentFinished reruns this method.
            _btnPhone.Text = ViewModel.CustomerSupportPhone;
            View.FindViewById<TextView>(Resource.Id.lbl_bussines_day_hours).Text =
                ViewModel.CustomerSupportBusinessHours1;
            View.FindViewById<TextView>(Resource.Id.lbl_bussines_friday_hours).Text =
                ViewModel.CustomerSupportBusinessHours2;
            View.FindViewById<TextView>(Resource.Id.lbl_holiday_hours).Text = ViewModel.CustomerSupportHolidayHours;
        }

        private void BindManageTripsSection()
        {
            _manageTripsContainer.Visibility = ViewModel.ManageTripsSectionVisible.GetVisibilityOrGone();

            // Texts are set only when the section is shown; a hidden section keeps whatever it
            // showed before.
            if (ViewModel.ManageTripsSectionVisible)
            {
                _txtManageTrips.Text = ViewModel.ManageTripsTitle;
                _btnChangeTrip.Text = ViewModel.ChangeTripButtonTitle;
            }
        }

        #endregion

        #region Events

        private void OnNavigationClick(object sender, EventArgs eventArgs)
        {
            ViewModel.NavigateBack();
        }

        private void BtnPhoneOnClick(object sender, EventArgs eventArgs)
        {
            // ActionDial with a tel: URI opens the dialer with the number filled in without
            // placing the call; the chooser lets the user choose the app.
            var uri = Android.Net.Uri.Parse("tel:" + ViewModel.CustomerSupportPhone);
            var intent = new Intent(Intent.ActionDial);
            intent.SetData(uri);
            StartActivity(Intent.CreateChooser(intent, Resources.GetString(Resource.String.choose_an_action)));
        }

        private void OnQuickHelpFormButtonClick(object sender, EventArgs e)
        {
            ViewModel.OnQuickHelpFormButtonClick();
        }

        private void OnCheckFAQButtonClick(object sender, EventArgs e)
        {
            ViewModel.OnCheckFAQButtonClick();
        }

        private void OnBackIconClick(object sender, EventArgs e)
        {
            ViewModel.NavigateBack();
        }

        private void OnChangeTripButtonClick(object sender, EventArgs e)
        {
            // OnChangeTripClick is a delegate on the view model; when unset, the tap does nothing.
            ViewModel.OnChangeTripClick?.Invoke();
        }

        private void BtnEmailContactOnClick(object sender, EventArgs eventArgs)
        {
            OpenSendEmail(ViewModel.CustomerSupportEmail);
        }

        private void ViewModelOnUpdateContentFinished(object sender, EventArgs eventArgs)
        {
            // The event may come when no activity is attached, in which case nothing happens;
            // otherwise the rebind is posted to the UI thread.
            Activity?.RunOnUiThread(BindDataToView);
        }

        #endregion

        #region Private methods

        private void OpenSendEmail(string email)
        {
            // FromParts builds the mailto URI from the raw address, and ActionSendto limits the
            // chooser to apps that handle mailto links.
            var uri = Android.Net.Uri.FromParts("mailto", email, null);
            var intent = new Intent(Intent.ActionSendto, uri);
            StartActivity(Intent.CreateChooser(intent, Resources.GetString(Resource.String.open_mail_client)));
        }

        /// <summary>
        /// Called by the view model through ISupportScreenHelper. OwnerType is always sent as
        /// Personal, whatever ownerType is passed in.
        /// </summary>
        public void NavigateToTripDetails(string orderId, OwnerTypeEnum ownerType)
        {
            var intent = new Intent(Activity, typeof(TripDetailsActivity));
            intent.PutExtra(AppConstants.ExtrasId.OrderId, orderId);
            intent.PutExtra(AppConstants.ExtrasId.OwnerType, (int) OwnerTypeEnum.Personal);
            // Started without a request code, unlike the list fragment's trip navigation, so no
            // result comes back.
            Activity.StartActivity(intent);
            EnableAnimationToNextScreen();
        }

        #endregion
    }
}
