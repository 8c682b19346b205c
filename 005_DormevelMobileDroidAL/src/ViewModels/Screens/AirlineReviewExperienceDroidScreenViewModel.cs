/*
 * An Android screen view model that shows the airline review control for the current question. For
 * each question it builds a control by question type and initializes it with any saved answers. It
 * then puts the control into the fragment placeholder and subscribes to its answer changes.
 * ControlDataChanged is raised when the control is replaced and again on each answer change,
 * passing the current control.
 */
using System;
using Dormevel.Mobile.Core.AL.AirlineReview.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.AirlineReview;
using AndroidX.Fragment.App;

namespace Dormevel.Mobile.Droid.AL.ViewModels.Screens
{
    public sealed class AirlineReviewExperienceDroidScreenViewModel : AirlineReviewExperienceScreenViewModel
    {
        private readonly IAirlineReviewControlBuilder _controlBuilder;

        /// <summary>
        /// The control for the question now shown; it is replaced on each UpdateQuestionControl
        /// call.
        /// </summary>
        public IReviewControl CurrentControl { get; private set; }

        public event EventHandler<IReviewControl> ControlDataChanged;

        public AirlineReviewExperienceDroidScreenViewModel(IPhotoManager photoManager, IAuthenticationManager authManager, 
            IAirlineReviewWizard reviewWizard, IAirlineReviewManager reviewManager, IAirlineReviewControlBuilder controlBuilder, 
            IAirlineReviewFeedbackManager feedbackManager, 
            IUpdateManager updateManager, IOrderManager orderManager, ILogger logger, ITutorialManager tutorialManager) : base(photoManager, logger, authManager, reviewWizard, reviewManager, feedbackManager, orderManager, updateManager, tutorialManager)
        {
            _controlBuilder = controlBuilder;
        }

        internal void UpdateQuestionControl(FragmentManager fm)
        {
            if (CurrentControl != null)
            {
                // Unsubscribes from the old control first, so its answer changes no longer raise
                // ControlDataChanged after it is replaced.
                CurrentControl.OnQuestionAnswerChanged -= CurrentControlOnOnQuestionAnswerChanged;
            }
            CurrentControl = _controlBuilder.Build(CurrentQuestion.QuestionType);
            // The base setup receives the new control before the null check below, even if the
            // builder returned null.
            base.SetupControl(CurrentControl);
            if (CurrentControl == null)
            {
                this.Logger.Error($"AirlineReviewExperienceActivity.UpdateQuestionControl()", "Unable to create fragment for requested type");
                return;
            }
            CurrentControl.InitializeControl(CurrentQuestion, GetUserAnswersForQuestionIfAny(CurrentQuestion.ExternalId));
            CurrentControl.OnQuestionAnswerChanged += CurrentControlOnOnQuestionAnswerChanged;

            // The control has to be a BaseFragment to be placed in experienceFragmentPlaceholder.
            // Commit schedules the transaction, so it runs asynchronously.
            fm.BeginTransaction()
                .Replace(Resource.Id.experienceFragmentPlaceholder, (CurrentControl as BaseFragment))
                .Commit();

            // Raised right after scheduling the transaction, which can be before the new fragment
            // is attached.
            RaiseControlDataChanged();
        }

        private void CurrentControlOnOnQuestionAnswerChanged(object sender, QuestionAnswerChangedEventArgs questionAnswerChangedEventArgs)
        {
            RaiseControlDataChanged();
        }

        private void RaiseControlDataChanged()
        {
            ControlDataChanged?.Invoke(this, CurrentControl);
        }
    }
}
