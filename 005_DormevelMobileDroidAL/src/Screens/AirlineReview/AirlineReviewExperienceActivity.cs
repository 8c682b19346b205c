/*
 * Drives one airline review survey question by question. OnCreate initialises the view model from
 * the order, sector and post-flight values the base class exposes, then binds the current
 * question. The Prev and Next labels step through the questions and rebind the screen. The view
 * model's ControlDataChanged event stores each answer and gates the Next label, and
 * PhotoSetChagned refreshes the photo badge in the options menu. Feedback is collected in OnStart
 * and saved in OnStop unless _leaveTheReview was cleared before opening the photo list or
 * tutorial. Reaching the last question opens the thank-you screen for an editable review and
 * otherwise just closes.
 */
using Color = Android.Graphics.Color;
using GlobalConstants = Dormevel.Mobile.Core.GlobalConstants;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Text;
using Dormevel.Mobile.Core.AL.Localization.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.AirlineReview;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using static Dormevel.Mobile.Core.GlobalConstants;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Analytics;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.ViewModels.Screens;
using Java.IO;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Droid.Utils;
using Dormevel.Mobile.Droid.Utils.Extentions;
using System;
using Dormevel.Mobile.Core.AL.AirlineReview.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.Utils.Formatters;
using Showcaseview;
using System.Linq;
using System.Timers;
using Android.Runtime;

namespace Dormevel.Mobile.Droid.AL.Screens.AirlineReview
{
    [Activity(Theme = "@style/DormevelTheme", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Portrait)]
    public class AirlineReviewExperienceActivity : AirlineReviewBaseActivity
    {
        /// <summary>
        /// Compared in OnActivityResult, where a canceled result with this code sends the user back
        /// out of the survey.
        /// </summary>
        const int ThankYouScreenRequestCode = 803;
        #region Controls
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private TextView _txtCategory;
        private FrameLayout _boxQuestionControlContainer;
        private TextView _txtPrev;
        private TextView _txtQuestionNumber;
        private TextView _txtNext;
        private TextView _txtMenuItemBadge;
        private RelativeLayout _boxAddPhotoMenuItem;
        private TextView _txtAddPhotoMenuItemIcon;
        private ImageView _imgAddPhotoMenuItemIcon;
        #endregion

        #region Private Variables
        /// <summary>
        /// True while leaving the screen should save feedback in OnStop. It is cleared just before
        /// opening the photo list or photo tutorial so their start does not trigger a save, and set
        /// again in OnCreate and OnActivityResult.
        /// </summary>
        private bool _leaveTheReview;
        private AirlineReviewExperienceDroidScreenViewModel _viewModel;
        /// <summary>
        /// Read from the launching intent in InitData and sent only with the first open-survey
        /// analytics event.
        /// </summary>
        private GlobalConstants.AnalyticsEvents.ar_start_source _analyticsScreenSource;
        /// <summary>
        /// Keeps the open-survey event to once per activity instance, although BindDataToView runs
        /// again after every Prev and Next.
        /// </summary>
        private bool _firstOpenAnalyticsSent;
        #endregion

        #region Activity Overrides
        /// <summary>
        /// Hands the base activity the same view model this screen builds in ResolveDependencies.
        /// </summary>
        protected override AirlineReviewBaseScreenViewModel BaseViewModel => _viewModel;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.CartelClub_AirlineReviewExperienceActivity);
            _leaveTheReview = true;
            // Any exception from InitData or InitView is logged and shown as a generic toast, and
            // the screen is left through OnBackPressed rather than staying half built.
            try
            {
                InitData();
                InitView();
            }
            catch(Exception e)
            {
                Logger.Error(nameof(AirlineReviewExperienceActivity) + ".OnCreate()", e.Message, e);
                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message , GravityFlags.Center);
                OnBackPressed();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The add-photo item is only inflated for an editable review or when the badge count
            // is above zero. Otherwise no item exists, _boxAddPhotoMenuItem stays null and
            // BindMenuItemAddPhotoBadge does nothing.
            if (!_viewModel.IsReviewEditable && _viewModel.BtnAddPhotoBadgeValue == 0)
                return base.OnCreateOptionsMenu(menu);
            MenuInflater.Inflate(Resource.Menu.CartelClub_AirlineReviewExperienceActivity_Menu, menu);

            var menuItem = menu.FindItem(Resource.Id.AirlineReviewExperienceActivity_Menu_AddPhoto);
            // The item uses a custom action view holding the icon and a count badge, so the click
            // is wired on that view itself.
            menuItem.SetActionView(Resource.Layout.CartelClub_AddPhotoNotificationBadge);

            _boxAddPhotoMenuItem = (RelativeLayout)menuItem.ActionView;
           _txtAddPhotoMenuItemIcon = _boxAddPhotoMenuItem.FindViewById<TextView>(Resource.Id.CartelClub_AddPhotoNotificationBadge_txtPhoto);
           _imgAddPhotoMenuItemIcon = _boxAddPhotoMenuItem.FindViewById<ImageView>(Resource.Id.CartelClub_AddPhotoNotificationBadge_imgPhoto);
            _boxAddPhotoMenuItem.Click += MenuItemAddPhotoOnClick;

            _txtMenuItemBadge = _boxAddPhotoMenuItem.FindViewById<TextView>(Resource.Id.CartelClub_AddPhotoNotificationBadge_NotificationCount);

            if(_viewModel.IsNeedToShowInstructions)
                ShowInstructionsView(menuItem.ActionView,AppStrings.AirlineReviewExperience_InstructionsForPhoto_Message);
            // The badge is bound here too, because BindDataToView can run before this action view
            // exists and would then skip it.
            BindMenuItemAddPhotoBadge();

            return base.OnCreateOptionsMenu(menu);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _viewModel.CollectUserFeedback();
        }
        protected override void OnStop()
        {
            base.OnStop();
            // Skipped when _leaveTheReview is false, that is, when the stop comes from opening the
            // photo list or tutorial from the add-photo item.
            if(_leaveTheReview)
                _viewModel.SaveUserFeedback();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Coming back from any child screen restores saving on the next stop.
            _leaveTheReview = true;
            if(requestCode == ThankYouScreenRequestCode && resultCode == Result.Canceled)
            {
                OnBackPressed();
            }
            // Request code 100 only closes the screen once the view model reports the experience
            // as finished.
            if(requestCode == 100 && _viewModel.IsExperienceFinished)
            {
                OnBackPressed();
            }
            if(requestCode == AppConstants.RequestCodes.TutorialActivity)
            {
                // A missing result intent counts as not started manually.
                var tutorialWasStartedManually = data != null &&
                                    data.GetBooleanExtra(AppConstants.ExtrasId.IsTutorialLaunchedManually,
                                        false);
                // The image chooser follows the tutorial when it returned Ok, or whenever it was
                // not launched manually. For example, null data with Result.Canceled still opens
                // the chooser, while a canceled manual launch does not.
                if(resultCode == Result.Ok || !tutorialWasStartedManually)
                {
                    ShowChooseImageDialog();
                }
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }
        #endregion

        #region Override
        protected override void InitData()
        {
            base.InitData();
            try
            {
                _analyticsScreenSource = GetAirlineReviewAnalyticsScreenSource(Intent);
             
          
                
                // Not-found, not-supported and argument-null errors from Init each go to
                // ShowErrorAndClose. Other exceptions propagate to the catch in OnCreate.
                _viewModel.Init(OrderIdIntentValue, SectorIdIntentValue, IsPostFlightIntentValue);
            }
            catch(DormevelNotFoundException ex)
            {
                ShowErrorAndClose(ex.Message);
            }
            catch(NotSupportedException e)
            {
                ShowErrorAndClose(AppStrings.Error_Unexpected);
            }
            catch(ArgumentNullException e)
            {
                ShowErrorAndClose(AppStrings.Error_Unexpected);
            }

            // This check runs even after a caught Init error. When the screen was opened from
            // AirlineReviewPhotosListActivity for an experience that is already finished, it goes
            // straight back instead of showing a question.
            var callingActivity = Intent.GetStringExtra(AppConstants.ExtrasId.CallingActivity);
            if(callingActivity != null && callingActivity.Equals(nameof(AirlineReviewPhotosListActivity)) &&
               _viewModel.IsExperienceFinished)
            {
                OnBackPressed();
            }
        }

        private void InitView()
        {
            // Order matters: controls are found and the toolbar becomes the support action bar
            // before handlers are attached. Only then do TranslateView and BindDataToView use
            // SupportActionBar and the controls.
            RegisterElements();
            RegisterEvents();
            TranslateView();
            BindDataToView();
        }


        private void RegisterElements()
        {
            _txtCategory = FindViewById<TextView>(Resource.Id.CartelClub_AirlineReviewExperienceActivity_txtCategory);
            _boxQuestionControlContainer = FindViewById<FrameLayout>(Resource.Id.CartelClub_ContainerForReviewControl);
            _txtPrev = FindViewById<TextView>(Resource.Id.CartelClub_AirlineReviewExperienceActivity_Box_Bottom_TxtPrev);
            _txtQuestionNumber = FindViewById<TextView>(Resource.Id.CartelClub_AirlineReviewExperienceActivity_Box_Bottom_QuestionNumber);
            _txtNext = FindViewById<TextView>(Resource.Id.CartelClub_AirlineReviewExperienceActivity_Box_Bottom_TxtNext);

            _toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.CartelClub_AirlineReviewExperienceActivity_Toolbar);
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
        }

        private void RegisterEvents()
        {
            _toolbar.NavigationClick += ToolbarNavigationClick;
            _txtPrev.Click += TxtPrevOnClick;
            _txtNext.Click += TxtNextContinueOnClick;
            _viewModel.PhotoSetChagned += ViewModelOnPhotoSetChagned;
            _viewModel.ControlDataChanged += ViewModelOnControlDataChanged;
        }

        public void TranslateView()
        {
            _txtPrev.Text = _viewModel.BtnPrevTitle;
            SupportActionBar.Title = _viewModel.ScreenTitle;
        }

        private void BindDataToView()
        {
            // On the first question Prev is disabled and grey; on later questions it is enabled
            // and blue.
            _txtPrev.Enabled = !_viewModel.IsFirstQuestion;
            _txtNext.Text = _viewModel.BtnNextTitle;
            _txtPrev.SetTextColor(Color.ParseColor(!_viewModel.IsFirstQuestion ? GlobalConstants.Color.Blue : GlobalConstants.Color.GrayText));
            // The text shown in the question-number label comes from ReviewProgressInPercents.
            _txtQuestionNumber.Text = _viewModel.ReviewProgressInPercents;
            _txtCategory.Text = _viewModel.CategoryTitle;
            // Hands the support fragment manager to the view model so it can show the current
            // question's control.
            _viewModel.UpdateQuestionControl(SupportFragmentManager);
            BindMenuItemAddPhotoBadge();
            if(!_firstOpenAnalyticsSent)
            {
                App.AnalyticsManager.PushEvent(AnalyticsEvents.ARSurvey_OpenSurvey,
                  AnalyticsHelper.Get_AROpenSurvey_Params(_analyticsScreenSource, _viewModel.GetReviewSector(), _viewModel.CurrentQuestionNumber));
                _firstOpenAnalyticsSent = true;
            }
        }

        private void BindMenuItemAddPhotoBadge()
        {
            if (this._boxAddPhotoMenuItem == null)
                return;

            // The count is read before posting, so the UI-thread action shows the value at call
            // time. RunOnUiThread lets this be called from view-model events as well as from UI
            // code.
            var count = _viewModel.BtnAddPhotoBadgeValue;
            RunOnUiThread(()=>
            {
              _txtMenuItemBadge.Visibility = count > 0 ? ViewStates.Visible : ViewStates.Gone;
              _txtMenuItemBadge.Text = count.ToString();
            });
        
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Handles each answer change from the current question control. It stores the answers in
        /// the view model and disables Next until a timer confirms the control is valid.
        /// </summary>
        private void ViewModelOnControlDataChanged(object sender, IReviewControl reviewControl)
        {
            if (reviewControl == null)
                return;

            _viewModel.SetAnswersForCurrentQuestion(reviewControl.UserAnswers);

            _txtNext.Enabled = false;
            _txtNext.SetTextColor(Color.ParseColor(GlobalConstants.Color.GrayText));


            // The delay is 1 ms when the control has at least one answer and 1000 ms when answers
            // are null or empty. For example, clearing a selection keeps Next grey for a second
            // before validity is checked.
            Timer timer = new Timer(reviewControl.UserAnswers != null && reviewControl.UserAnswers.Any() ? 1 : 1000);
            // AutoReset false makes this a one-shot timer. Its Elapsed handler runs on a
            // thread-pool thread, hence the RunOnUiThread around the view changes.
            timer.AutoReset = false;
            timer.Elapsed += (object s, ElapsedEventArgs a) =>
            {
                RunOnUiThread(() =>
                {
                    // An invalid control leaves Next disabled. Validity is read when the timer
                    // fires, not when the change arrived.
                    if (!reviewControl.IsValid)
                        return;

                    _txtNext.Enabled = true;
                    _txtNext.SetTextColor(Color.ParseColor(GlobalConstants.Color.Blue));
                });
            };
            timer.Start();
        }

        #endregion
        #region Event Handlers
        private void TxtNextContinueOnClick(object sender, EventArgs eventArgs)
        {
            try
            {
                // Captured before GetNextQuestion so the answer analytics event reports the number
                // as it was before moving on.
                var viewModelCurrentQuestionNumber = _viewModel.CurrentQuestionNumber;
                var currentQuestion = _viewModel.CurrentQuestion;
                var nextQuestion = _viewModel.GetNextQuestion(_viewModel.CurrentControl.UserAnswers);

                //If these two objects are same objects it means that we reached to the end of survey
                if (currentQuestion == nextQuestion)
                {
                    if (_viewModel.IsReviewEditable)
                    {
                        var thankYouSceneIntent = new Intent(this, typeof(AirlineReviewThankYouActivity));
                        // All extras of this screen's intent are copied, so the thank-you screen
                        // gets values it reads such as the post-flight flag, plus the current
                        // screen title.
                        thankYouSceneIntent.PutExtras(Intent.Extras);
                        thankYouSceneIntent.PutExtra(AppConstants.ExtrasId.ARScreenTitle,
                            _viewModel.ScreenTitle);
                        StartActivity(thankYouSceneIntent);
                        App.AnalyticsManager.PushEvent(AnalyticsEvents.ARSurvey_FinishSurvey,
                        AnalyticsHelper.Get_ARFinishSurvey_Params(_viewModel.IsPostFlight));
                        // The survey screen closes after starting the thank-you screen, so it is
                        // no longer on the back stack behind it.
                        Finish();
                    }
                    else
                    {
                        // For a review that cannot be edited, the last Next only closes the
                        // screen, with no thank-you screen and no finish event.
                        Finish();

                    }
                }
                else
                {
                    // Answer events are pushed only for editable reviews; the screen is rebound
                    // for the next question in both cases.
                    if (_viewModel.IsReviewEditable)
                        App.AnalyticsManager.PushEvent(AnalyticsEvents.ARSurvey_AnswerQuestion,
                        AnalyticsHelper.Get_ARAnswerQuestion_Params(viewModelCurrentQuestionNumber));
                    BindDataToView();
                }

            }
            catch(Exception e)
            {
                // A navigation failure is logged, shown as a generic toast and leaves the screen,
                // as in OnCreate.
                Logger.Error(nameof(AirlineReviewExperienceActivity) + ".TxtNextContinueOnClick()", e.Message, e);
                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message, GravityFlags.Center);
                OnBackPressed();
            }


        }
        private void TxtPrevOnClick(object sender, EventArgs eventArgs)
        {
            try
            {
                _viewModel.GetPrevQuestion();
                // BindDataToView refreshes the labels, progress and question control from the view
                // model's state after the step back.
                BindDataToView();
            }
            catch(Exception e)
            {
                Logger.Error(nameof(AirlineReviewExperienceActivity) + ".TxtPrevOnClick()", e.Message, e);
                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message, GravityFlags.Center);
                OnBackPressed();
            }
        }

        /// <summary>
        /// Keeps the photo count badge in step with the view model's photo set.
        /// </summary>
        private void ViewModelOnPhotoSetChagned(object sender, EventArgs eventArgs)
        {
            BindMenuItemAddPhotoBadge();
        }

        private void ToolbarNavigationClick(object sender, AndroidX.AppCompat.Widget.Toolbar.NavigationClickEventArgs e)
        {
            OnBackPressed();
        }

        /// <summary>
        /// The analytics event is pushed on every click. The branches then run in order: a
        /// non-editable review without photos only shows a message, existing photos open the photo
        /// list, otherwise the photo tutorial opens if the view model needs it, else the image
        /// chooser.
        /// </summary>
        private void MenuItemAddPhotoOnClick(object sender, EventArgs eventArgs)
        {
            App.AnalyticsManager.PushEvent(_viewModel.AnalyticsEventAddPhotoClicked, null);
            if(!_viewModel.IsReviewEditable && _viewModel.NotEmptyPhotosCount() == 0)
            {
                DialogUtils.ShowOkDialog(string.Empty,
                    _viewModel.NoPhotosStoredMessage, AppStrings.Message_Ok, null, null, true);
            }
            else if (_viewModel.BtnAddPhotoBadgeValue > 0)
            {
                // Clearing the flag stops OnStop from saving while the photo list or tutorial
                // covers this screen; OnActivityResult sets it back.
                _leaveTheReview = false;
                GoToPhotoList(null);
            }
            else if(_viewModel.IsNeedToShowPhotosTutorial())
            {
                _leaveTheReview = false;
                StartPhtotosTutorial(_viewModel.CabinType, false);
            }
            else
                ShowChooseImageDialog();
        }

     

       

  

        #endregion
        #region Protected Methods
        /// <summary>
        /// Builds this screen's view model from services resolved from the app's IoC container;
        /// BaseViewModel exposes it to the base activity.
        /// </summary>
        protected override void ResolveDependencies()
        {
            base.ResolveDependencies();
            var container = App.IoCContainer;
            _viewModel = new AirlineReviewExperienceDroidScreenViewModel(
                container.Resolve<IPhotoManager>(),
                container.Resolve<IAuthenticationManager>(),
                container.Resolve<IAirlineReviewWizard>(),
                container.Resolve<IAirlineReviewManager>(),
                container.Resolve<IAirlineReviewControlBuilder>(),
                container.Resolve<IAirlineReviewFeedbackManager>(),
                container.Resolve<IUpdateManager>(),
                container.Resolve<IOrderManager>(),
                container.Resolve<ILogger>(),
                container.Resolve<ITutorialManager>());
        }
        /// <summary>
        /// Shows a showcase overlay over the given view with the message, a dismiss label, a dark
        /// mask and a 150 ms delay.
        /// </summary>
        private void ShowInstructionsView(View target, string message)
        {
            (new MaterialShowcaseView.Builder(this))
               .SetTarget(target)
               .SetDismissText(AppStrings.Message_GotIt)
               .SetMaskColour(Color.ParseColor("#b0000000"))
               .SetContentText(message)
               .SetDelay(150)
               .Show();
        }

        /// <summary>
        /// Shows an Ok-only dialog with the message for answers that can no longer be changed.
        /// </summary>
        public void ShowDisabeledDialog()
        {
           DialogUtils.ShowOkDialog(string.Empty,
                Dormevel.Mobile.Core.Resources.AppStrings.AirlineReview_cant_change_answer_after_30_days, Dormevel.Mobile.Core.Resources.AppStrings.Message_Ok, null, null, true);
        }
        #endregion
    }
}
