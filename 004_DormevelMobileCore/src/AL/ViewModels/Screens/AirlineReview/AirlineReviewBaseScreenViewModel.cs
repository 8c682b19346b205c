using System;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using BRIRIBEX.Web.Models.Enums;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.AirlineReview
{
	/// <summary>
	/// Base for the airline review screens of one flight sector: Init finds the sector in the
	/// order, which gives the flight number, the cabin and whether the review can still be
	/// edited, and the survey of the stored feedback.
	/// </summary>
	public abstract class AirlineReviewBaseScreenViewModel : BaseScreenViewModel
	{
		public IPhotoManager PhotoManager { get; }
		protected IAirlineReviewFeedbackManager FeedbackManager { get; }
		protected IAirlineReviewManager AirlineReviewManager { get; }
		protected IAuthenticationManager AuthenticationManager { get; }
		protected IOrderManager OrderManager { get; }
		protected ITutorialManager TutorialManager { get; }

		public string OrderId { get; private set; }
		public string SectorId { get; private set; }
		public string SurveyId { get; protected set; }
		public bool IsPostFlight { get; private set; }
		public string FlightNumber { get; private set; }
		public AircraftCabinEnum CabinType { get; private set; }

		/// <summary>
		/// False once the post-flight review window has passed, or when the sector is unknown.
		/// </summary>
		public bool IsReviewEditable { get; private set; }

		public string ScreenTitle { get; protected set; }

		public bool IsAnyPhotoLoaded => PhotoManager.Count(SectorId, SurveyId) > 0;

		/// <summary>
		/// The tutorial is opened by hand from the photo list or from the upload invite.
		/// </summary>
		public string AnalyticsEventTutorialOpenedManuallyAndCompleted => this is AirlineReviewPhotosListScreenViewModel
			? GlobalConstants.AnalyticsEvents.TutorialAirlineReviewPhotosOpenedManuallyOnPhotosList
			: GlobalConstants.AnalyticsEvents.TutorialAirlineReviewPhotosOpenedManuallyOnInviteScreen;

		protected AirlineReviewBaseScreenViewModel(IPhotoManager photoManager, IAirlineReviewFeedbackManager feedbackManager,
			IAirlineReviewManager airlineReviewManager, IAuthenticationManager authenticationManager, IOrderManager orderManager,
			ILogger logger, ITutorialManager tutorialManager) : base(logger)
		{
			PhotoManager = photoManager;
			FeedbackManager = feedbackManager;
			AirlineReviewManager = airlineReviewManager;
			AuthenticationManager = authenticationManager;
			OrderManager = orderManager;
			TutorialManager = tutorialManager;
		}

		public virtual void Init(string orderId, string sectorId, bool isPostFlight = false)
		{
			OrderId = orderId;
			SectorId = sectorId;
			IsPostFlight = isPostFlight;

			var sector = OrderManager.Get(orderId)?.Air?.SectorsBest
				.FirstOrDefault(s => string.Equals(s.SectorId, sectorId, StringComparison.OrdinalIgnoreCase));

			FlightNumber = sector?.FlightNumber;
			CabinType = sector?.FlightCabinType ?? AircraftCabinEnum.UNKNOWN;
			IsReviewEditable = sector != null && !FeedbackManager.IsReviewNotEditable(sector);
			ScreenTitle = string.Format(AppStrings.AirlineReview_ScreenTitle, FlightNumber);

			InitSurvey(false);
		}

		/// <summary>
		/// Takes the survey of the stored feedback; without feedback, useActiveSurvey falls back to
		/// the active survey.
		/// </summary>
		protected void InitSurvey(bool useActiveSurvey)
		{
			SurveyId = FeedbackManager.Get(OrderId, SectorId)?.SurveyId;

			if (string.IsNullOrEmpty(SurveyId) && useActiveSurvey)
			{
				SurveyId = AirlineReviewManager.GetActiveReview()?.ExternalId;
			}
		}

		public bool IsNeedToShowPhotosTutorial()
		{
			var tutorial = TutorialManager.GetTutorial(TutorialType.FlightPhotosTutorial);
			if (tutorial == null)
				return false;

			return FeedbackManager.IsNeedToShowPhotosTutorial(OrderId, SectorId, tutorial.PortionOfJourneyDisplayCondition);
		}

		public void MarkPhotosTutorialAsShown()
		{
			FeedbackManager.SetPhotosTutorialState(OrderId, SectorId, UserTutorialStateEnum.Shown);
		}

		public void MarkPhotosTutorialAsCompleted()
		{
			FeedbackManager.SetPhotosTutorialState(OrderId, SectorId, UserTutorialStateEnum.Completed);
		}

		/// <summary>
		/// Stores a new photo of this sector's survey.
		/// </summary>
		public SurveyPhotoViewModel AddPhoto(SurveyPhotoViewModel photo)
		{
			photo.SectorId = SectorId;
			photo.SurveyId = SurveyId;
			photo.DatePosted = DateTime.UtcNow;

			return PhotoManager.Save(photo);
		}
	}
}
