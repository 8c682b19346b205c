/*
 * Backs the introduction screen of an airline review. Init runs the base review setup for the
 * order and sector, then records through the feedback manager that the intro was shown for that
 * sector. The description texts are read from the CMS content manager on each access, and choosing
 * "not now" is passed on to the review manager.
 */
using Dormevel.Mobile.Core.AL.Localization.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.AirlineReview
{
	public class AirlineReviewIntroScreenViewModel : AirlineReviewBaseScreenViewModel
	{
		private string _caller = nameof(AirlineReviewIntroScreenViewModel);
		protected IContentManager ContentManager { get; private set; }
		protected IAppSettingsManager SettingsManager { get; private set; }
		protected ILocalize Localize { get; private set; }
		protected IDepositManager DepositManager { get; private set; }

		/// <summary>
		/// Virtual so that a subclass can supply a different description; this class reads the
		/// intro topic from the content manager.
		/// </summary>
		public virtual string DescriptionMessage => ContentManager.GetStringValue(BRIRIBEX.Cms.CmsDBClient.HelperObjects.MobileTopicKeyEnum.Mobile_AirReview_Intro_Scr);
		/// <summary>
		/// Text of the clickable part of the description, read from its own CMS topic.
		/// </summary>
		public string DescriptionMessageClickablePart => ContentManager.GetStringValue(BRIRIBEX.Cms.CmsDBClient.HelperObjects.MobileTopicKeyEnum.Mobile_AirReview_Intro_Clckbl);
		/// <summary>
		/// DormevelCreditsInfo is always null, so this is always false and the credits link never
		/// becomes clickable.
		/// </summary>
		public bool IsDormevelCreditsLinkClickable => !string.IsNullOrEmpty(DormevelCreditsInfo);
		public string DormevelCreditsInfo => null;
		public string DormevelCreditsPopupTitle => "_ Popup title";

		public AirlineReviewIntroScreenViewModel(ILogger logger, IContentManager contentManager, IAppSettingsManager settingsManager, IDepositManager depositManager,
			IAirlineReviewManager reviewManager, IAirlineReviewFeedbackManager feedbackManager, IAuthenticationManager authenticationManager, IPhotoManager photoManager,
			IOrderManager orderManager, ILocalize localize, ITutorialManager tutorialManager) : base(photoManager, feedbackManager, reviewManager, authenticationManager, orderManager, logger, tutorialManager)
		{
			ContentManager = contentManager;
			SettingsManager = settingsManager;
			DepositManager = depositManager;
			Localize = localize;
		}

		public override void Init(string orderId, string sectorId, bool isPostFlight)
		{
			Logger.Debug($"{_caller}.Init(orderId: {orderId}, sectorId: {sectorId}, isPostFlight: {isPostFlight})", string.Empty);
			base.Init(orderId, sectorId, isPostFlight);

			// Reached only after base.Init has returned without throwing, so the intro is marked
			// as shown only once the base setup for this order and sector has succeeded.
			FeedbackManager.MarkIntroScreenIsShown(sectorId);
		}

		public void ProcessNotNowClicked()
		{
			// Only logs and forwards to HandleNoThanksClicked; this view model keeps no state
			// about the choice.
			Logger.Debug(_caller + ".ProcessNotNowClicked()", "");
			AirlineReviewManager.HandleNoThanksClicked();
		}
	}
}
