/*
 * Backs the screen that invites the user to upload a review photo. Its header, body and background
 * image are read from the content manager on every property access, with no caching here. Init
 * only logs its arguments, then runs the base review setup for the order, sector and post-flight
 * flag.
 */
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.Resources;
using BRIRIBEX.Web.ApiMessaging.Messages;
using BRIRIBEX.Cms.CmsDBClient.HelperObjects;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.AirlineReview
{
	public class AirlineReviewUploadPhotoInviteScreenViewModel : AirlineReviewBaseScreenViewModel
	{
		private readonly IContentManager _contentManager;

		private string _caller = nameof(AirlineReviewUploadPhotoInviteScreenViewModel);

		public string HeaderMessage => _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_UploadPhoto_Clckbl);
		public string BodyMessage => _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_UploadPhoto_Scr);
		/// <summary>
		/// Each read calls GetBackgroundUploadPhotoScreenImage again, so code that reads this
		/// property repeatedly fetches the image bytes repeatedly.
		/// </summary>
		public byte[] Background => _contentManager.GetBackgroundUploadPhotoScreenImage();

		/// <summary>
		/// DormevelCreditsInfo is always null, so this is always false.
		/// </summary>
		public bool IsDormevelCreditsLinkClickable => !string.IsNullOrEmpty(DormevelCreditsInfo);
		public string DormevelCreditsInfo => null;
		public string DormevelCreditsPopupTitle => AppStrings.AppName;

		public AirlineReviewUploadPhotoInviteScreenViewModel(ILogger logger, IContentManager contentManager, IAirlineReviewManager airlineRevewManager, IAirlineReviewFeedbackManager feedbackManager,
			IAuthenticationManager authManager, IPhotoManager photoManager, IOrderManager orderManager, ITutorialManager tutorialManager) : base(photoManager,feedbackManager, airlineRevewManager,  authManager, orderManager, logger, tutorialManager)
		{
			_contentManager = contentManager;
		}

		public override void Init(string orderId, string sectorId, bool isPostFlight)
		{
			// The log caller string includes all three arguments, so each entry shows which order
			// and sector was opened.
			var caller = $"{_caller}.Init(orderId: {orderId}, sectorId: {sectorId}, isPostFlight: {isPostFlight})";

			Logger.Debug(caller, string.Empty);
			base.Init(orderId, sectorId, isPostFlight);
		}
	}
}
