/*
 * Push actions for feed notifications. The three concrete classes differ only in their caller name
 * and notification title. The shared abstract base builds the body from the payload's departure,
 * arrival and price, and wraps the base action with received and displayed analytics events. When
 * handled, it opens the Alerts main tab with a forced update. The price drop and price rise titles
 * put the payload's changeAmount into the header, or use a no-price header when that value is
 * absent.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.Common;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory
{
	public class FeedPriceDropAction : NewFeedItemAction
	{
		protected override string Caller => nameof(FeedPriceDropAction);

		public FeedPriceDropAction(PushContentModel pushPayloadModel) : base(pushPayloadModel) { }

		protected override string GetNotificationTitleText()
		{
			// GetFormattedPriceChange uses the NoPrice header when changeAmount is missing or
			// empty, so the title is never left with an unfilled placeholder.
			return _pushPayloadModel.GetFormattedPriceChange(AppStrings.Feed_Push_PriceDrop_HeaderText, AppStrings.Feed_Push_PriceDrop_HeaderTextNoPrice);
		}
	}

	public class FeedPricePredictAction : NewFeedItemAction
	{
		protected override string Caller => nameof(FeedPricePredictAction);

		public FeedPricePredictAction(PushContentModel pushPayloadModel) : base(pushPayloadModel) { }

		protected override string GetNotificationTitleText()
		{
			return AppStrings.Feed_Push_PricePredict_HeaderText;
		}
	}

	public class FeedPriceRiseAction : NewFeedItemAction
	{
		protected override string Caller => nameof(FeedPriceRiseAction);

		public FeedPriceRiseAction(PushContentModel pushPayloadModel) : base(pushPayloadModel) { }

		protected override string GetNotificationTitleText()
		{
			return _pushPayloadModel.GetFormattedPriceChange(AppStrings.Feed_Push_PriceRise_HeaderText, AppStrings.Feed_Push_PriceRise_HeaderTextNoPrice);
		}
	}

	public abstract class NewFeedItemAction : AlertUpdaterAction
	{
		protected override bool ShouldCheckConnection => true;

		protected NewFeedItemAction(PushContentModel pushPayloadModel) : base(pushPayloadModel)
		{
		}

		/// <summary>
		/// Received is tracked before the base action and Displayed after it finishes; if the base
		/// action throws, Displayed is never recorded.
		/// </summary>
		protected override async Task Action()
		{
			AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FeedPushRecieved);
			await base.Action();
			AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FeedPushDisplayed);
		}

		protected override string GetNotificationBodyText()
		{
			var bodyText = string.Empty;

			var payload = this._pushPayloadModel.Payload;

			string departureAirport = string.Empty,
				   arrivalAirport = string.Empty,
				   flightPrice = string.Empty;

			// All three keys must be present and non-empty. For example, a payload with dep and
			// arr but no price returns an empty body, not a partly filled one.
			if (!payload.TryGetValue("dep", out departureAirport) || string.IsNullOrEmpty(departureAirport)) return bodyText;
			if (!payload.TryGetValue("arr", out arrivalAirport) || string.IsNullOrEmpty(arrivalAirport)) return bodyText;
			if (!payload.TryGetValue("price", out flightPrice) || string.IsNullOrEmpty(flightPrice)) return bodyText;

			// Placeholders {0}, {1} and {2} receive departure, arrival and price, in that order.
			return string.Format(AppStrings.Feed_Push_General_BodyText, departureAirport, arrivalAirport, flightPrice);
		}

		protected override void ProcessPushAction()
		{
			// ForceUpdateOnStart is set so the Alerts tab is opened with a request to update.
			this.Navigator.NavigateTo(new MainTab(MainNavigationTab.Alerts,
												  new MainTabNavigationParameter() { ForceUpdateOnStart = true }));
		}
	}
}
