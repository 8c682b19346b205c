/*
 * First screen of a trip-cancellation flow hosted by TripCancellationActivity. It reads that
 * activity's view model and calls back into the activity to open the second screen or the support
 * screen. On view creation it looks up its widgets, installs its toolbar as the action bar, binds
 * the texts and decides whether the change-dates block is shown. It then awaits a void-eligibility
 * check behind a loader and binds again with the result before wiring clicks. A failed check shows
 * a dialog whose OK finishes the activity. The first-open tracking event is sent at most once per
 * fragment instance.
 */
using System;
using System.Threading.Tasks;
using Android.Text;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Text;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Droid.AL.Screens;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;

namespace Dormevel.Mobile.Droid.AL.Fragments
{
    public sealed class TripCancellationFirstFragment : BaseFragment
    {
        #region Fields

        /// <summary>
        /// Keeps TrackFirstScreenOpen from firing again when the view is recreated for the same
        /// fragment instance.
        /// </summary>
        private bool _isOpenScreenTracked;
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private TextView _txtFlightCancellationHeader;
        private TextView _txtFlightCancellationMessage;
        private LinearLayout _boxCancelTripLink;
        private TextView _txtCancelTripLink;
        private TextView _txtOtherOptionHeader;
        private TextView _txtOtherOptionMessage1;
        private TextView _txtOtherOptionMessage2;
        private TextView _txtOtherOptionDot1;
        private TextView _txtOtherOptionDot2;
        private LinearLayout _boxContactSupportLink;
        private TextView _txtContactSupportLink;
        private TextView _txtExplanationsLabel;

        #endregion

        #region Properties

        /// <summary>
        /// Prefix used as the log tag for errors raised here.
        /// </summary>
        private string Caller => nameof(TripCancellationFirstFragment);

        [ViewOutlet(Resource.Id.changeTripDateButtonBlock)]
        public AndroidX.ConstraintLayout.Widget.ConstraintLayout ChangeTripDateButtonBlock { get; set; }

        [ViewOutlet(Resource.Id.imgEditPen)]
        public ImageButton ImgEditPen { get; set; }

        [ViewOutlet(Resource.Id.btnChangeDates)]
        public Button BtnChangeDates { get; set; }

        [ViewOutlet(Resource.Id.firstOptionContainer)]
        public LinearLayout FirstOptionContainer { get; set; }

        [ViewOutlet(Resource.Id.secondOptionContainer)]
        public LinearLayout SecondOptionContainer { get; set; }

        /// <summary>
        /// Resolved through the activity on every access, so it is null whenever the fragment is
        /// not attached.
        /// </summary>
        public TripCancellationScreenViewModel ViewModel => TripCancellationActivity?.ViewModel;

        /// <summary>
        /// A direct cast, so hosting this fragment in any other activity type throws
        /// InvalidCastException; a null Activity yields null.
        /// </summary>
        public TripCancellationActivity TripCancellationActivity => (TripCancellationActivity)Activity;

        #endregion

        #region Overrides

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.TripCancellationFirstScreen, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            InitView();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            UnregisterEvents();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Because this is async void, OnViewCreated returns as soon as the eligibility check
        /// starts awaiting. The click handlers and the tracking call run only after that check
        /// finishes.
        /// </summary>
        private async void InitView()
        {
            RegisterElements();
            SetupActionBar();
            BindDataToView();
            BindChangingDatesBlock();
            // The check rebinds the texts in its finally block, so the view reflects the view
            // model after IsVoidEligible has been set.
            await CheckVoidEligibility();
            RegisterEvents();

            if (!_isOpenScreenTracked)
            {
                ViewModel?.TrackFirstScreenOpen();
                _isOpenScreenTracked = true;
            }
        }

        private void RegisterElements()
        {
            // Fields are filled by manual lookup on the inflated view. Every later step
            // dereferences them, so this must run first.
            _toolbar = View.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            _txtFlightCancellationHeader = View.FindViewById<TextView>(Resource.Id.txt_flight_cancellation_header);
            _txtFlightCancellationMessage = View.FindViewById<TextView>(Resource.Id.txt_flight_cancellation_message);
            _boxCancelTripLink = View.FindViewById<LinearLayout>(Resource.Id.box_cancel_trip_link);
            _txtCancelTripLink = View.FindViewById<TextView>(Resource.Id.txt_cancel_trip_link);
            _txtOtherOptionHeader = View.FindViewById<TextView>(Resource.Id.txt_other_option_header);
            _txtOtherOptionMessage1 = View.FindViewById<TextView>(Resource.Id.txt_other_option_message_1);
            _txtOtherOptionMessage2 = View.FindViewById<TextView>(Resource.Id.txt_other_option_message_2);
            _txtOtherOptionDot1 = View.FindViewById<TextView>(Resource.Id.txt_other_option_dot_1);
            _txtOtherOptionDot2 = View.FindViewById<TextView>(Resource.Id.txt_other_option_dot_2);
            _boxContactSupportLink = View.FindViewById<LinearLayout>(Resource.Id.box_contact_support_link);
            _txtContactSupportLink = View.FindViewById<TextView>(Resource.Id.txt_contact_support_link);
            _txtExplanationsLabel = View.FindViewById<TextView>(Resource.Id.txt_explanation_label);
        }

        private void SetupActionBar()
        {
            // If the host is not an AppCompatActivity, the toolbar is not installed and its title
            // is left unset.
            if (Activity is AppCompatActivity compatActivity)
            {
                compatActivity.SetSupportActionBar(_toolbar);
                compatActivity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                compatActivity.SupportActionBar.SetDisplayShowHomeEnabled(true);
                if (ViewModel != null) _toolbar.Title = ViewModel.ScreenTitle;
            }
        }

        private void RegisterEvents()
        {
            // The box and the link text inside it each get a handler, so a tap on either opens the
            // second screen.
            _boxCancelTripLink.Click += (sender, e) =>
            {
                TripCancellationActivity?.ShowSecondFragment();
            };
            _txtCancelTripLink.Click += (sender, e) =>
            {
                TripCancellationActivity?.ShowSecondFragment();
            };

            _boxContactSupportLink.Click += (sender, e) =>
            {
                TripCancellationActivity?.ShowSupportFragment();
            };
            _txtContactSupportLink.Click += (sender, e) =>
            {
                TripCancellationActivity?.ShowSupportFragment();
            };

            // The pen icon and the button share one named method, which lets UnregisterEvents
            // detach both by reference.
            BtnChangeDates.Click += ChangeTripDatesClick;
            ImgEditPen.Click += ChangeTripDatesClick;
        }

        private void UnregisterEvents()
        {
            BtnChangeDates.Click -= ChangeTripDatesClick;
            ImgEditPen.Click -= ChangeTripDatesClick;
        }

        private async Task CheckVoidEligibility()
        {
            // The loader covers the whole call and is hidden in finally, on success and failure
            // alike.
            Loader.Show(AppStrings.Loader_Processing);
            try
            {
                // ViewModel is not null-checked here. A null model throws inside the try and takes
                // the same error-dialog path as a failed call.
                ViewModel.IsVoidEligible = await ViewModel.CheckVoidEligibility();
            }
            catch (Exception exception)
            {
                Log.Error($"{Caller}.CheckVoidEligibility()", exception.Message, exception);
                // The OK callback finishes the hosting activity, ending the whole cancellation
                // flow after an error.
                DialogUtils.ShowOkDialog(AppStrings.AppName,
                    AppStrings.Error_SomethingWentWrong_Message,
                    "Ok",
                    (s, e) => Activity.Finish(),
                    Activity,
                    false
                );
            }
            finally
            {
                // Rebinding runs whether or not the check succeeded, and before the loader is
                // hidden.
                BindDataToView();
                Loader.Hide();
            }
        }

        private void BindDataToView()
        {
            // Takes a local snapshot so the activity lookup happens once. With no view model, the
            // views are left untouched.
            TripCancellationScreenViewModel viewModel = ViewModel;
            if (viewModel is null)
            {
                return;
            }
            _txtFlightCancellationHeader.Text = viewModel.FlightCancelationBlockHeader;
            // The message and hint are parsed as HTML, so markup in them renders as styled text.
            _txtFlightCancellationMessage.TextFormatted = FromHtml(viewModel.FlightCancelationBlockMessage);
            _txtCancelTripLink.Text = viewModel.FlightCancelationBlockBtnText;

            _txtExplanationsLabel.TextFormatted = FromHtml(viewModel.OptionHint);

            // The other-options texts are bound only when that block is needed; otherwise its
            // views are only hidden.
            SetOtherOptionsVisibility(viewModel.IsOtherOptionsNeeded);

            _txtExplanationsLabel.Visibility = ViewStates.Gone;
        }

        private void BindChangingDatesBlock()
        {
            ChangeTripDateButtonBlock.SetBackgroundResource(Android.Resource.Color.Transparent);
            ChangeTripDatesViewModel changeTripViewModel = ViewModel?.ChangeDatesModel;
            // The block needs all three conditions. For example, a ChangeDatesModel with Visible
            // true but IsOtherOptionsNeeded false still leaves it Gone. ViewModel is non-null on
            // the right-hand side because ChangeDatesModel came from it.
            if( changeTripViewModel != null
                && changeTripViewModel.Visible
                && ViewModel.IsOtherOptionsNeeded )
            {
                ChangeTripDateButtonBlock.Visibility = ViewStates.Visible;
                BtnChangeDates.Text = changeTripViewModel.ChangeDatesText;
            }
            else
            {
                ChangeTripDateButtonBlock.Visibility = ViewStates.Gone;
            }
        }

        private void BindOtherOptions()
        {
            // There is no null check, because the only caller runs after BindDataToView has
            // already returned on a null model.
            TripCancellationScreenViewModel viewModel = ViewModel;
            _txtOtherOptionHeader.Text = viewModel.OtherOptionsBlockHeader;
            _txtOtherOptionMessage1.TextFormatted = FromHtml(viewModel.OtherOptionsBlockText1);
            _txtOtherOptionMessage2.Text = viewModel.OtherOptionsBlockText2;
            _txtContactSupportLink.Text = viewModel.ContactSupportBtnText;
        }

        private void SetOtherOptionsVisibility(bool isVisible)
        {
            if (isVisible)
            {
                BindOtherOptions();
            }
            // One visibility value drives the header, the contact-support box and both option
            // containers together.
            ViewStates visibility = isVisible.GetVisibilityOrGone();
            _txtOtherOptionHeader.Visibility = visibility;
            _boxContactSupportLink.Visibility = visibility;
            FirstOptionContainer.Visibility = visibility;
            SecondOptionContainer.Visibility = visibility;
        }

        private void ChangeTripDatesClick(object sender, EventArgs e)
        {
            // Does nothing if either the view model or its change-dates model is missing.
            ViewModel?.ChangeDatesModel?.OnClick();
        }

        private static Android.Text.ISpanned FromHtml(string htmlString)
        {
            // Legacy mode separates block-level HTML elements with blank lines.
            return HtmlCompat.FromHtml(htmlString, HtmlCompat.FromHtmlModeLegacy);
        }

        #endregion
    }
}
