/*
 * Confidence banners whose content is deserialized from one remote config JSON string. A click
 * runs an overridable action and then records a banner-tap analytics event carrying the screen
 * type. The base action opens Url in a web view, while the offer and tracked-itinerary subclasses
 * load waiver info with a serialized request built from internal identifiers. The screen type and
 * those identifiers are not read from the JSON, so the factory methods or the caller must set them
 * after deserialization.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.Utils;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
	public class ConfidenceViewModel : BaseWaiverModel, IClickable
	{
		private IWebViewLauncher _webLauncher;
		protected IWebViewLauncher WebLauncher => _webLauncher ?? (_webLauncher = App.IoCContainer.Resolve<IWebViewLauncher>());

		public string OfferBottomText { get; set; }
		public string Url { get; set; }

		/// <summary>
		/// A disabled banner neither acts nor tracks. An enabled one is tracked even when its
		/// action returns early, for example on an empty Url.
		/// </summary>
		public void OnClick()
		{
			if (!Enabled)
			{
				return;
			}

			OnClickAction();

			TrackClickEvent();
		}

		/// <summary>
		/// Built-in model, visible and enabled, pointing at the notice page. Its analytics screen
		/// type stays at the enum default.
		/// </summary>
		internal static ConfidenceViewModel GetDefaultModelForRemoteConfig()
		{
			return new ConfidenceViewModel
			{
				Title = "BOOK WITH CONFIDENCE!",
				Description = "No change penalty on qualifying flights",
				DescriptionBoldPart = "No change penalty",
				OfferBottomText = "Book with confidence",
				Visible = true,
				Enabled = true,
				Url = GlobalConstants.WebSite.CoronavirusNotice
			};
		}

		/// <summary>
		/// If the config value deserializes to null, null is returned and no screen type is set.
		/// There is no catch here, so malformed JSON throws to the caller.
		/// </summary>
		internal static T GetConfidenceBanner<T>(GlobalConstants.AnalyticsEvents.Confidence.screen_type screenType) where T : ConfidenceViewModel
		{
			var remoteConfigValue = RemoteConfigManager.Instance.GetString(GlobalConstants.RemoteConfig.ConfidenceBookingBannerModelKey);
			var deserialized = JsonConvert.DeserializeObject<T>(remoteConfigValue);

			if (deserialized != null)
			{
				deserialized._analyticsScreenType = screenType;
			}

			return deserialized;
		}

		/// <summary>
		/// Same lookup as the overload above, but the analytics screen type comes from the results
		/// type instead of being passed in.
		/// </summary>
		internal static T GetConfidenceBanner<T>(SearchResultsType resultType) where T : ConfidenceViewModel
		{
			var remoteConfigValue = RemoteConfigManager.Instance.GetString(GlobalConstants.RemoteConfig.ConfidenceBookingBannerModelKey);
			var deserialized = JsonConvert.DeserializeObject<T>(remoteConfigValue);
			// Package results are tracked as searchresults_package. Every other result type is
			// tracked as searchresults_perleg.
			var analyticsScreenType = resultType == SearchResultsType.Package
				  ? GlobalConstants.AnalyticsEvents.Confidence.screen_type.searchresults_package
				  : GlobalConstants.AnalyticsEvents.Confidence.screen_type.searchresults_perleg;
			if (deserialized != null)
			{
				deserialized._analyticsScreenType = analyticsScreenType;
			}

			return deserialized;
		}

		/// <summary>
		/// Does nothing for a null or empty Url. The page opens without the auth parameter, with
		/// the top bar forced and with no confirmation on back.
		/// </summary>
		protected virtual void OnClickAction()
		{
			if (string.IsNullOrEmpty(Url))
			{
				return;
			}

			var urlArgs = new UrlWebViewArguments(Url)
			{
				AddAuthParam = false,
				ForceShowingTopBar = true,
				ConfirmBackAction = false
			};

			WebLauncher.LaunchWebView(urlArgs);
		}

		/// <summary>
		/// Defaults to true, so JSON that omits Enabled leaves the banner clickable.
		/// </summary>
		public bool Enabled { get; set; } = true;

		#region analytics

		private IAnalyticsTracker _analyticsTracker;
		private IAnalyticsTracker AnalyticsTracker => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>());

		/// <summary>
		/// Json.NET binds only public members by default, so this private field is filled only by
		/// the GetConfidenceBanner methods.
		/// </summary>
		private GlobalConstants.AnalyticsEvents.Confidence.screen_type _analyticsScreenType;

		private void TrackClickEvent()
		{
			AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Confidence.TapBanner, new Dictionary<string, string>
				{
					{ GlobalConstants.AnalyticsEvents.Confidence.ScreenParamkey, _analyticsScreenType.ToString() }
				});
		}

		#endregion
	}

	public sealed class OfferConfidenceBannerViewModel : ConfidenceViewModel
	{
		/// <summary>
		/// Internal fields are not bound from JSON by default and must be assigned after creation.
		/// Both must be non-empty for a click to do anything.
		/// </summary>
		internal string CacheKey;
		internal string ItnyHash;

		protected override void OnClickAction()
		{
			if (string.IsNullOrEmpty(CacheKey))
			{
				return;
			}

			if (string.IsNullOrEmpty(ItnyHash))
			{
				return;
			}

			var request = new BL.Data.Models.Search.Offer.AirItineraryDetailsNativeApiRequest
			{
				CacheKey = CacheKey,
				Id = ItnyHash
			};

			WebLauncher.LoadWaiverMoreInfoData(WaiverInfo.OfferConfidenceBannerInfo, JsonConvert
				.SerializeObject(request));
		}
	}

	public sealed class TrackedItnyConfidenceBannerViewModel : ConfidenceViewModel
	{
		/// <summary>
		/// Internal, so it is not bound from JSON by default. Clicks are ignored while it is empty
		/// or while IsAuthInProgress is true.
		/// </summary>
		internal string Signature { get; set; }

		public bool IsAuthInProgress { get; set; }

		protected override void OnClickAction()
		{
			if (string.IsNullOrEmpty(Signature))
			{
				return;
			}

			if (IsAuthInProgress)
			{
				return;
			}

			var request = new BL.Data.Models.Search.ItineraryFavoriting.FavoriteAirItineraryDetailsNativeApiRequest
			{
				ItinerarySignature = Signature
			};

			WebLauncher.LoadWaiverMoreInfoData(WaiverInfo.FavoriteItineraryConfidenceBannerInfo, JsonConvert
				.SerializeObject(request));
		}
	}
}
