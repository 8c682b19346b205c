/*
 * Supplies the closing screen of an airline review. Init stores the post-flight flag and the
 * title. Message picks one of two CMS texts by that flag on every read, so changing IsPostFlight
 * later also changes the text.
 */
using Dormevel.Mobile.Core.AL.Localization.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using BRIRIBEX.Cms.CmsDBClient.HelperObjects;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.AirlineReview
{
	public class AirlineReviewEndScreenViewModel : BaseScreenViewModel
	{
		protected IContentManager ContentManager { get; set; }
		protected ILocalize Localize { get; set; }
		public bool IsPostFlight { get; set; }
		public string ScreenTitle { get; set; }

		public string Message => ContentManager.GetStringValue(IsPostFlight
				? MobileTopicKeyEnum.Mobile_ThankYou_A_Land_Scr
				: MobileTopicKeyEnum.Mobile_ThankYou_B_Land_Scr);

		public AirlineReviewEndScreenViewModel(ILogger logger, IContentManager contentManager, ILocalize localize) : base(logger)
		{
			Logger = logger;
			ContentManager = contentManager;
			Localize = localize;
		}

		public virtual void Init(bool isPostFlight, string title)
		{
			IsPostFlight = isPostFlight;
			ScreenTitle = title;
		}
	}
}
