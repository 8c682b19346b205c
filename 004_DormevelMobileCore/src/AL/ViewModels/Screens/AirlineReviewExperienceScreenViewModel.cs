/*
 * Drives an airline review questionnaire for one order sector: it works out which survey to show,
 * hands it to the review wizard, and exposes the wizard's current question, position and progress
 * as bindable text. Init must run before the navigation and progress members are used, since they
 * all read the wizard's survey and current question. Answers go to the wizard one question at a
 * time. CollectUserFeedback stores the result through the feedback manager, and SaveUserFeedback
 * also pushes feedback and then photos to the server when it is reachable. Photo updates are
 * forwarded as PhotoSetChagned from construction until Dispose(true).
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
	public class AirlineReviewExperienceScreenViewModel : AirlineReview.AirlineReviewBaseScreenViewModel
	{
		private const string Caller = nameof(AirlineReviewExperienceScreenViewModel);

		#region Analytics Properties

		/// <summary>
		/// Picks the add-photo analytics event by whether photos are already stored for this sector
		/// and survey; when Survey is null the count is taken with a null survey id.
		/// </summary>
		public string AnalyticsEventAddPhotoClicked => PhotoManager.Count(SectorId, Survey?.ExternalId) > 0
			? GlobalConstants.AnalyticsEvents.AirlienReviewExperienceAddPhotoClickedWithPhotos
			: GlobalConstants.AnalyticsEvents.AirlienReviewExperienceAddPhotoClickedNoPhotos;

		#endregion Analytics Properties

		#region Dependencies

		public event EventHandler PhotoSetChagned;

		private AL.AirlineReview.Contracts.IAirlineReviewWizard ReviewWizard { get; set; }

		private BL.Data.Managers.Contracts.IAirlineReviewManager ReviewManager { get; set; }

		private BL.Updater.Common.Contracts.IUpdateManager UpdateManager { get; set; }
		#endregion Dependencies

		#region ViewModel Properties

		public int BtnAddPhotoBadgeValue => PhotoManager.Count(SectorId, Survey?.ExternalId);

		public string NoPhotosStoredMessage => string.Format(Resources.AppStrings.AirlineReview_NoPhotosOnDeviceMessage, GlobalConstants.AirlineReview.MaxSpanForPostFlightReview.TotalDays);

		public string AnswerProgressTexIndicator { get; set; }

		public string ReviewProgressInPercents { get; set; }

		public string CategoryTitle { get; set; }

		/// <summary>
		/// The Done caption appears only on the last question of a read-only review; an editable
		/// review keeps the Next caption even on its last question.
		/// </summary>
		public string BtnNextTitle => IsLastQuestion && !IsReviewEditable ? Resources.AppStrings.DoneButton : Resources.AppStrings.AirlineReviewExperience_BtnNext_Title;

		public string BtnPrevTitle => Resources.AppStrings.AirlineReviewExperience_BtnBack_Title;

		public bool IsLastQuestion => ReviewWizard.IsLastQuestion;

		public bool IsFirstQuestion => ReviewWizard.IsFirstQuestion;

		public int MaxPhotoCount => 10;

		public bool IsExperienceFinished => ReviewWizard.IsExperienceFinished;

		public bool IsNeedToShowInstructions => IsReviewEditable && AirlineReviewManager.IsAirlineReviewShownFirstTime();

		public Entities.AirlineReview.SurveyViewModel Survey => ReviewWizard.Survey;

		public Entities.AirlineReview.QuestionViewModel CurrentQuestion => ReviewWizard.CurrentQuestion;

		public int CurrentQuestionNumber => ReviewWizard.CurrentQuestionNumber;

		#endregion ViewModel Properties

		/// <summary>
		/// Subscribing here attaches the photo handler before Init runs; Dispose(true) removes it.
		/// </summary>
		public AirlineReviewExperienceScreenViewModel(BL.Data.Managers.Contracts.IPhotoManager photoManager, Utils.Logger.Contracts.ILogger logger, BL.Auth.Contracts.IAuthenticationManager authManager, AL.AirlineReview.Contracts.IAirlineReviewWizard reviewWizard, BL.Data.Managers.Contracts.IAirlineReviewManager reviewManager, BL.Data.Managers.Contracts.IAirlineReviewFeedbackManager feedbackManager, BL.Data.Managers.Contracts.IOrderManager orderManager, BL.Updater.Common.Contracts.IUpdateManager updateManager, BL.Data.Managers.Contracts.ITutorialManager tutorialManager) : base(photoManager, feedbackManager, reviewManager, authManager, orderManager, logger, tutorialManager)
		{
			UpdateManager = updateManager;
			ReviewWizard = reviewWizard;
			ReviewManager = reviewManager;

			SubscribeEvents();
		}

		#region ViewModel Lifecycle Methods

		/// <summary>
		/// Order matters: the survey and feedback are resolved before the wizard is initialized,
		/// and UpdateQuestionsRelatedInfo must follow Initialize because it reads the wizard's
		/// survey and current question. If no survey is found, InitializeSurvey throws and the
		/// wizard is not initialized.
		/// </summary>
		public override void Init(string orderId, string sectorId, bool isPostFlight = false)
		{
			base.Init(orderId, sectorId, isPostFlight);

			var result = InitializeSurvey(orderId, sectorId);

			ReviewWizard.Initialize(OrderId, SectorId, AuthenticationManager.User, result.Survey, isPostFlight, result.Feedback, true);
			UpdateQuestionsRelatedInfo();

			SurveyId = result.Survey.ExternalId;
		}

		public Entities.AirlineReview.UserAnswerViewModel[] GetUserAnswersForQuestionIfAny(string questionId)
		{
			return ReviewWizard.GetUserAnswers(questionId);
		}

		#endregion ViewModel Lifecycle Methods

		#region Public Methods

		/// <summary>
		/// Counts stored photos that have bytes. Returns 0 while the review is editable, before
		/// Init sets SurveyId, or when SectorId is empty. Example: three stored photos, one with a
		/// null array and one with an empty array, give 1.
		/// </summary>
		public int NotEmptyPhotosCount()
		{
			if (IsReviewEditable || string.IsNullOrEmpty(SurveyId) || string.IsNullOrEmpty(SectorId))
				return 0;

			return PhotoManager.GetPhotos(SectorId, SurveyId).Count(p => p.Photo != null && p.Photo.Length > 0);
		}

		public Entities.Order.OrderAirItinerarySectorViewModel GetReviewSector()
		{
			return ReviewWizard.GetSector();
		}

		protected override void Dispose(bool disposing)
		{
			if (!disposing)
				return;

			UnsubscribeEvents();
		}

		#endregion Public Methods

		#region Protected Methods

		/// <summary>
		/// Removing before adding keeps exactly one handler attached if this runs again, so each
		/// update raises PhotoSetChagned only once.
		/// </summary>
		private void SubscribeEvents()
		{
			PhotoManager.OnImagesUpdated -= PhotoManagerOnImageSetChanged;
			PhotoManager.OnImagesUpdated += PhotoManagerOnImageSetChanged;
		}

		private void UnsubscribeEvents()
		{
			PhotoManager.OnImagesUpdated -= PhotoManagerOnImageSetChanged;
		}

		#endregion Protected Methods

		#region Private Methods

		private void PhotoManagerOnImageSetChanged(Entities.AirlineReview.SurveyPhotoViewModel[] photoViewModels)
		{
			PhotoSetChagned?.Invoke(this, null);
		}

		#endregion Private Methods

		#region Helpers

		/// <summary>
		/// Works in two steps. It first takes the survey named by existing feedback for this order
		/// and sector, so that feedback stays paired with its own survey. If there is no feedback,
		/// or that survey is missing, it takes any active survey instead. The feedback, which may
		/// be null, travels with the survey in the container.
		/// </summary>
		private ReviewContainer InitializeSurvey(string orderId, string sectorId)
		{
			// Try to find active survey, that has ID from received feedback, if the feedback has ID.
			Entities.AirlineReview.SurveyViewModel review = null;
			Entities.AirlineReview.SurveyStatViewModel feedback = FeedbackManager.Get(orderId, sectorId);

			if (feedback != null)
			{
				review = ReviewManager.Get(feedback.SurveyId);
				if (review == null)
				{
					Logger.Warning($"{Caller}.{nameof(InitializeSurvey)}()",
							$"The survey with id: #{feedback.SurveyId} for previous feedback does not exist in the database.");
				}
			}

			// If not, find any active survey
			if (review == null)
			{
				// Reached when no feedback exists or when its survey is missing. With no active
				// survey either, a not-found exception carrying a resource message is thrown.
				review = ReviewManager.GetActiveReview();
				if (review == null)
				{
					Logger.Error($"{Caller}.{nameof(InitializeSurvey)}()", "Could not find any active surveys... throw an Exception :(");
					throw new SL.Exceptions.DormevelNotFoundException(Resources.AppStrings.AillineReview_NoSurveyFound);
				}
			}

			var container = new ReviewContainer(review, feedback);
			return container;
		}

		/// <summary>
		/// The wizard moves first, and then the progress text, percentage and category title are
		/// recomputed for the new position.
		/// </summary>
		public Entities.AirlineReview.QuestionViewModel GetNextQuestion(Entities.AirlineReview.UserAnswerViewModel[] answers)
		{
			var nextQuestion = ReviewWizard.GetNextQuestion(answers);
			UpdateQuestionsRelatedInfo();

			return nextQuestion;
		}

		public Entities.AirlineReview.QuestionViewModel GetPrevQuestion()
		{
			var nextQuestion = ReviewWizard.GetPrevQuestion();
			UpdateQuestionsRelatedInfo();

			return nextQuestion;
		}

		public void SetAnswersForCurrentQuestion(Entities.AirlineReview.UserAnswerViewModel[] pickedAnswers)
		{
			if (pickedAnswers == null)
				return;

			ReviewWizard.SetAnswersForCurrentQuestion(pickedAnswers);
		}

		/// <summary>
		/// Refreshes the derived labels from the wizard's position. Example: question 3 of 10
		/// formats the progress label with 3 and 10, and a wizard progress of 42.9 is truncated by
		/// the int cast to "42%".
		/// </summary>
		private void UpdateQuestionsRelatedInfo()
		{
			var totalQuestions = ReviewWizard.TotalQuestions;
			var currentQuestion = ReviewWizard.CurrentQuestionNumber;

			AnswerProgressTexIndicator = string.Format(Resources.AppStrings.AirlineReviewExperience_ProgressIndicatorLabel, currentQuestion, totalQuestions);
			ReviewProgressInPercents = $"{(int)ReviewWizard.ReviewProgressInPercents}%";
			Logger.Debug($"{Caller}.{nameof(UpdateQuestionsRelatedInfo)}()", $"total: {totalQuestions} current: {currentQuestion}");

			// Categories are matched by external id, ignoring case. If none matches, CategoryTitle
			// keeps the previous question's title. CurrentQuestion must be non-null here.
			var category = Survey.Categories.FirstOrDefault(p =>
				CurrentQuestion.CategoryId.Equals(p.ExternalId, StringComparison.OrdinalIgnoreCase));
			if (category != null)
				CategoryTitle = category.CategoryName;

		}

		/// <summary>
		/// Read-only reviews are never written back. Otherwise the wizard builds the feedback
		/// record and the feedback manager updates or creates it.
		/// </summary>
		public void CollectUserFeedback()
		{
			if (!IsReviewEditable)
				return;

			var stat = ReviewWizard.CollectUserFeedback();
			FeedbackManager.UpdateOrCreate(stat, false);
		}

		/// <summary>
		/// Runs off the calling thread. Feedback is stored locally before the reachability check,
		/// so it is kept even when the API is unreachable and both server pushes are skipped. The
		/// check shows no loader.
		/// </summary>
		public async Task SaveUserFeedback()
		{
			if (!IsReviewEditable)
				return;

			await Task.Run(async () =>
			{
				CollectUserFeedback();

				bool isApiReachable = await ConnectionHelper.CheckIsApiReachable(Utils.Dialogs.LoaderOption.WithoutLoader);

				if (!isApiReachable)
					return;

				// Feedback is pushed before photos; the photo update starts only after the
				// feedback update completes.
				await UpdateManager.ForceUpdate(BL.Updater.Enums.UpdateType.ReviewFeedbackToServer, Utils.WebClient.RequestPriority.Background, true, false, BL.Updater.Enums.UpdateDirectionType.ToServer)
					.ConfigureAwait(false);
				await UpdateManager.ForceUpdate(BL.Updater.Enums.UpdateType.ReviewPhotosToServer, Utils.WebClient.RequestPriority.Background, true, false, BL.Updater.Enums.UpdateDirectionType.PhotosToServer)
					.ConfigureAwait(false);
			});
		}

		public void SetupControl(AL.AirlineReview.Contracts.IReviewControl control)
		{
			if (control == null)
				return;

			control.IsEditable = IsReviewEditable;
		}

		/// <summary>
		/// Pairs the chosen survey with the sector's feedback, which is null when none exists yet.
		/// </summary>
		internal class ReviewContainer
		{
			public Entities.AirlineReview.SurveyStatViewModel Feedback { get; set; }
			public Entities.AirlineReview.SurveyViewModel Survey { get; set; }

			public ReviewContainer(Entities.AirlineReview.SurveyViewModel survey, Entities.AirlineReview.SurveyStatViewModel feedback = null)
			{
				Survey = survey;
				Feedback = feedback;
			}
		}

		#endregion Helpers
	}
}
