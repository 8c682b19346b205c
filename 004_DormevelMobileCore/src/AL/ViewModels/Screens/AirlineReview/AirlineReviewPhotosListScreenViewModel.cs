/*
 * Keeps the photo list for one review sector and survey in step with the photo store. Init sets up
 * the survey if needed, initializes the shared wizard and loads the category list, then loads the
 * photos in local-id order and names each photo's category. The constructor subscribes to
 * PhotoManager's added, deleted and updated events. The handlers patch Photos in place and rebuild
 * NotEmptyPhotos, the subset that has image bytes. Unsubscribe, which Dispose(true) also runs,
 * removes those handlers. Delete calls go only to PhotoManager and leave the list to the events.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.AL.AirlineReview.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using System.Linq;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Resources;
using System;
using BRIRIBEX.Cms.CmsDBClient.HelperObjects;
using BRIRIBEX.Web.ApiMessaging.Messages;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.AirlineReview
{
	public class AirlineReviewPhotosListScreenViewModel : AirlineReviewBaseScreenViewModel
	{
		private readonly IAirlineReviewWizard _airlineReviewWizard;

		private string _caller = nameof(AirlineReviewPhotosListScreenViewModel);
		private List<SurveyPhotoViewModel> _notEmptyPhotos;

		public List<SurveyPhotoViewModel> Photos { get; private set; }
		public List<QuestionCategoryViewModel> Categories { get; private set; }

		public List<SurveyPhotoViewModel> NotEmptyPhotos
		{
			// Created lazily, so reading NotEmptyPhotos never returns null.
			get { return _notEmptyPhotos ?? (_notEmptyPhotos = new List<SurveyPhotoViewModel>()); }
			private set { _notEmptyPhotos = value; }
		}

		public int PhotosAmount => Photos?.Count ?? 0;

		/// <summary>
		/// The limit of 10 counts every item in Photos, including items without image bytes. For
		/// example, 7 photos give CanAddMorePhotos true and AmountThatCouldBeAdded 3.
		/// </summary>
		public bool CanAddMorePhotos => PhotosAmount < 10;

		public int AmountThatCouldBeAdded => 10 - PhotosAmount;

		public string MaxPhotoAddedMessage => string.Format(AppStrings.AirlineReviewExperience_MaxPhotoCount_Message, 10);
		public string DeleteConfirmationMessage => AppStrings.AirlineReview_DeletePhotosConfirmation_Message;
		public string DeleteConfirmationTitle => AppStrings.AirlineReview_DeletePhotoConfirmation_Title;

		public AirlineReviewPhotosListScreenViewModel(IPhotoManager photoManager, IAirlineReviewFeedbackManager feedbackManager, IAirlineReviewManager airlineReviewManager,
			IAuthenticationManager authManager, IAirlineReviewWizard airlineReviewWizard, IOrderManager orderManager, ILogger logger, ITutorialManager tutorialManager
		) : base(photoManager, feedbackManager, airlineReviewManager, authManager, orderManager, logger, tutorialManager)
		{
			_airlineReviewWizard = airlineReviewWizard;

			photoManager.OnImageDeleted += OnImageDeleted;
			photoManager.OnImageAdded += OnImageAdded;
			photoManager.OnImageUpdated += OnImageUpdated;
		}

		public override void Init(string orderId, string sectorId, bool isPostFlight)
		{
			base.Init(orderId, sectorId, isPostFlight);
			ScreenTitle = string.Format(AppStrings.AirlineReview_PhotoList_ScreenTitle, FlightNumber);
			// The survey is set up here only when SurveyId is still empty after base.Init.
			if (string.IsNullOrEmpty(SurveyId))
			{
				InitSurvey(true);
			}
			_airlineReviewWizard.Initialize(OrderId, SectorId, AuthenticationManager.User, AirlineReviewManager.Get(SurveyId), IsPostFlight, null, false);

			Categories = _airlineReviewWizard.GetAllPossibleCategories().ToList();

			// Missing categories are logged but do not stop Init. Photos still load, and any photo
			// that has a CategoryId then gets a null CategoryName.
			if (!Categories.Any())
			{
				Logger.Error(_caller + ".LoadPhotos()", "Unable to gather categories");
			}

			LoadPhotos();
		}

		public void Unsubscribe()
		{
			if (PhotoManager != null)
			{
				PhotoManager.OnImageDeleted -= OnImageDeleted;
				PhotoManager.OnImageAdded -= OnImageAdded;
				PhotoManager.OnImageUpdated -= OnImageUpdated;
			}
		}

		public void LoadPhotos()
		{
			Photos = new List<SurveyPhotoViewModel>();
			NotEmptyPhotos = new List<SurveyPhotoViewModel>();

			// Sorting by LocalId fixes the initial display order; photos added later through
			// OnImageAdded are appended at the end.
			var photos = PhotoManager.GetPhotos(SectorId, SurveyId, true).OrderBy(p => p.LocalId).ToArray();

			foreach (var photo in photos)
			{
				MapCategory(photo);
				Photos.Add(photo);
			}
			NotEmptyPhotos = GetNotEmpty(Photos);
		}

		public void DeleteByIds(int[] targets)
		{
			if (targets == null || !targets.Any())
			{
				return;
			}

			foreach (var target in targets)
			{
				DeleteById(target);
			}
		}

		public void DeleteById(int target)
		{
			// Photos is not changed here; entries leave the list only when PhotoManager raises
			// OnImageDeleted.
			PhotoManager.MarkDeletedOrDelete(target);
		}

		private void OnImageAdded(SurveyPhotoViewModel photo)
		{
			if (photo == null)
			{
				return;
			}

			if (Photos == null)
			{
				Photos = new List<SurveyPhotoViewModel>();
			}

			Photos.Add(MapCategory(photo));

			if (NotEmptyPhotos == null)
			{
				NotEmptyPhotos = new List<SurveyPhotoViewModel>();
			}

			NotEmptyPhotos = GetNotEmpty(Photos);
		}

		private void OnImageDeleted(int photoId)
		{
			if (Photos != null)
			{
				// RemoveAll drops every entry with that local id and does nothing if none match.
				Photos.RemoveAll(p => p.LocalId == photoId);
				NotEmptyPhotos = GetNotEmpty(Photos);
			}
		}

		private void OnImageUpdated(SurveyPhotoViewModel photo)
		{
			if (photo == null)
			{
				return;
			}

			if (Photos != null)
			{
				// The updated photo replaces the old entry at the same index, so the list keeps
				// its order. An id that is not in the list is ignored.
				var index = Photos.FindIndex(p => p.LocalId == photo.LocalId);
				if (index >= 0)
				{
					Photos.RemoveAt(index);
					Photos.Insert(index, MapCategory(photo));
					NotEmptyPhotos = GetNotEmpty(Photos);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (!disposing)
			{
				return;
			}
			Unsubscribe();
		}

		private SurveyPhotoViewModel MapCategory(SurveyPhotoViewModel photo)
		{
			// Depends on Categories, which Init loads. A photo with no CategoryId gets an empty
			// name, and a CategoryId with no matching ExternalId gets null. ApprovedTitle is
			// cleared in every case.
			var categoryName = string.IsNullOrEmpty(photo.CategoryId) ? string.Empty : Categories.FirstOrDefault(p => p.ExternalId.Equals(photo.CategoryId))?.CategoryName;

			photo.CategoryName = categoryName;
			photo.ApprovedTitle = string.Empty;

			return photo;
		}

		private List<SurveyPhotoViewModel> GetNotEmpty(List<SurveyPhotoViewModel> photos)
		{
			// A photo counts as not empty only when its byte array is non-null and holds at least
			// one byte.
			return photos.Where(p => p.Photo != null && p.Photo.Length > 0).ToList();
		}
	}
}
