/*
 * Trip-details banners. The confidence banner loads waiver info for its order and logs an event.
 * The change-dates item holds that banner, is visible only while the order can be modified, and
 * navigates to the exchange info screen for the order. It logs whether the confidence banner is
 * displayed.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
	public sealed class TripConfidenceViewModel : FreeDateChangeViewModel, IClickable
	{
		private readonly string _orderId;
		private readonly IWebViewLauncher _webViewLauncher;

		public string BackgroundGreen => "#F2FFE3";
		public string BorderColor => GlobalConstants.Color.ConfidenceGreenBorder;

		private IAnalyticsTracker _analyticsTracker;
		private IAnalyticsTracker AnalyticsTracker => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>());

		public TripConfidenceViewModel(string orderId, IWebViewLauncher launcher)
		{
			_orderId = orderId;
			_webViewLauncher = launcher;

			// The disclosure indicator is always on for this banner.
			DisclosureIndicatorVisible = true;
		}

		/// <summary>
		/// There is no Enabled check, so every tap loads the waiver info and is tracked.
		/// </summary>
		public void OnClick()
		{
			_webViewLauncher.LoadWaiverMoreInfoData(WaiverInfo.TripBookWithConfidence, _orderId);

			TrackLoadWaiverInfo();
		}

		private void TrackLoadWaiverInfo()
		{
			AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.TripDetailsLoadWaiverInfo, null);
		}
	}

	public sealed class ChangeTripDatesViewModel : IClickable
	{
		private readonly OrderViewModel _orderViewModel;
		private readonly ICoreNavigationService _navService;

		private IAnalyticsTracker _analyticsTracker;
		private IAnalyticsTracker AnalyticsTracker => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>());

		public TripConfidenceViewModel WaiverModel { get; }

		/// <summary>
		/// Read from the order on each access, so it follows the current IsCanModify value.
		/// </summary>
		public bool Visible => _orderViewModel.IsCanModify;

		public string ChangeDatesText => AppStrings.TripDetails_ChangeTripDates;

		public ChangeTripDatesViewModel(
			TripConfidenceViewModel waiverModel,
			OrderViewModel orderViewModel,
			ICoreNavigationService navService)
		{
			WaiverModel = waiverModel;
			_orderViewModel = orderViewModel;
			_navService = navService;
		}

		public void OnClick()
		{
			_navService.NavigateTo(new SingleScreen(typeof(ExchangeInfoScreen), new ExchangeInfoNavigationParams(_orderViewModel.OrderId)));

			TrackChangeTrip();
		}

		private void TrackChangeTrip()
		{
			// The value is the yes/no enum member name, chosen from
			// ShouldDisplayBookWithConfidenceBanner at the time of the tap.
			AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.ChangeTrip, new Dictionary<string, string>
				{
					{GlobalConstants.AnalyticsEvents.ChangeTripHasWaiverBannerKey,
						_orderViewModel.ShouldDisplayBookWithConfidenceBanner
							 ? GlobalConstants.AnalyticsCommonValues.YesNo.yes.ToString()
							 : GlobalConstants.AnalyticsCommonValues.YesNo.no.ToString()
					}
				});
		}
	}
}
