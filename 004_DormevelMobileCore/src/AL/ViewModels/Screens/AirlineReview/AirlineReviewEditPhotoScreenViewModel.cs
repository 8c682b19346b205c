/*
 * Edits one stored survey photo of a review. Init loads the photo by sector, survey and photo id,
 * copies its comment, rotation and category into editable properties, and fills the category
 * options through the shared review wizard. The screen edits those copies, then SaveChanges writes
 * back only the fields that differ and calls PhotoManager.Save once if any changed. Delete removes
 * the photo by its local id. ImageData, SaveChanges and Delete all read the photo loaded by Init.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.AL.AirlineReview.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using System.Linq;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.AirlineReview
{
	public class AirlineReviewEditPhotoScreenViewModel : AirlineReviewBaseScreenViewModel
	{
		private readonly IAirlineReviewWizard _airlineReviewWizard;

		private SurveyPhotoViewModel _photo;
		private bool _isPostFlight;
		private string _caller = nameof(AirlineReviewEditPhotoScreenViewModel);
		/// <summary>
		/// Reads and writes the loaded photo's bytes directly, so image changes go straight to that
		/// object instead of to a separate copy the way Comment does.
		/// </summary>
		public byte[] ImageData { get
			{
				return _photo.Photo;
			} set
			{
				_photo.Photo = value;
			}
		}

		public string Comment { get; set; }

		public int PhotoRotateAngle { get; set; }

		public int CommentMaxLenght => 256;

		public Dictionary<string, string> CategoryOptions { get; set; }

		public string SelectedCategoryId { get; set; }

		public int MaxPhotoCount => 10;

		public SurveyViewModel Survey => _airlineReviewWizard.Survey;
		public string DeleteConfirmationMessage => AppStrings.AirlineReview_DeletePhotoConfirmation_Message;
		public string DeleteConfirmationTitle => AppStrings.AirlineReview_DeletePhotoConfirmation_Title;

		public AirlineReviewEditPhotoScreenViewModel(IAirlineReviewFeedbackManager feedbackManager, IAirlineReviewManager airlineReviewManager, IPhotoManager photoManager, IAuthenticationManager authenticationManager,
			IAirlineReviewWizard airlineReviewWizard, IOrderManager orderManager, ILogger logger, ITutorialManager tutorialManager) : base(photoManager, feedbackManager, airlineReviewManager, authenticationManager,
			orderManager, logger, tutorialManager)
		{
			_airlineReviewWizard = airlineReviewWizard;
		}

		/// <summary>
		/// Init must run before any other member; it throws DormevelException when no stored photo
		/// matches sectorId, SurveyId and photoId.
		/// </summary>
		public void Init(string orderId, string sectorId, bool isPostFlight, int photoId)
		{
			base.Init(orderId, sectorId, isPostFlight);
			Logger.Debug($"{_caller}.Init({orderId}, {sectorId}, {photoId})", string.Empty);

			var caller = _caller + ".Init()";
			Logger.Debug(caller, string.Empty);

			InitSurvey(true);

			var photo = PhotoManager.GetPhoto(sectorId, SurveyId, photoId);

			if (photo == null)
			{
				Logger.Error(caller, $"Photo for sectorId: {sectorId}, surveyId: {SurveyId} and with id: {photoId} is not in database. Throwing an exception...");
				throw new DormevelException("Photo not found");
			}
			// Assigned before LoadCategories, which passes _isPostFlight to the wizard.
			_isPostFlight = isPostFlight;
			_photo = photo;

			ScreenTitle = AppStrings.AirlineReviewPhotoDetailsScreen_ScreenHeader;

			Comment = _photo.Comment;
			PhotoRotateAngle = _photo.PhotoRotateAngle;
			SelectedCategoryId = _photo.CategoryId;

			LoadCategories();

			Logger.Debug(caller, "view model is succesffully initialized");
		}

		public void SaveChanges()
		{
			// When the review cannot be edited, the call does nothing and nothing is saved.
			if (!IsReviewEditable)
			{
				return;
			}
			var needSave = false;

			// An empty selection becomes null so that it matches a stored null category. For
			// example, a stored null with SelectedCategoryId "" gives newCategoryId null, the
			// strings compare equal, and no save is triggered.
			var newCategoryId = string.IsNullOrEmpty(SelectedCategoryId) ? null : SelectedCategoryId;
			if (!string.Equals(_photo.CategoryId, newCategoryId))
			{
				_photo.CategoryId = newCategoryId;
				needSave = true;
			}

			if (_photo.PhotoRotateAngle != PhotoRotateAngle)
			{
				_photo.PhotoRotateAngle = PhotoRotateAngle;
				needSave = true;
			}

			// Comment is compared without that normalisation, so a stored null and an empty
			// Comment count as a change.
			if (!string.Equals(_photo.Comment, Comment))
			{
				_photo.Comment = Comment;
				needSave = true;
			}

			if (needSave)
			{
				PhotoManager.Save(_photo);
			}
		}

		public void Delete()
		{
			PhotoManager.MarkDeletedOrDelete(_photo.LocalId);
		}

		private void LoadCategories()
		{
			var review = FeedbackManager.Get(OrderId, SectorId);

			var survey = AirlineReviewManager.Get(review.SurveyId);

			// Initializes the shared wizard for this order and sector before asking it for
			// categories.
			_airlineReviewWizard.Initialize(review.OrderId, review.SectorId, AuthenticationManager.User, survey, _isPostFlight, null, false);

			// Keys are category ExternalId values, the values stored as CategoryId on a photo. A
			// repeated ExternalId makes ToDictionary throw.
			CategoryOptions = _airlineReviewWizard.GetAllPossibleCategories().ToDictionary(model => model.ExternalId, model => model.CategoryName);
		}

	}
}
