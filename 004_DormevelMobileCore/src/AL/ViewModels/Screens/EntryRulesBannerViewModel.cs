/*
 * Entry-rules banners for search results, offers and trip details. Each is deserialized from its
 * own remote config key, and the built-in defaults are used only when that throws. A click first
 * regenerates Url through the web manager: the base class uses the cache key and itinerary id, and
 * the trip-details subclass uses the itinerary id and the shared-trip flag. If the required key is
 * empty, Url stays as configured, for example the fallback page, and the web view opens that.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.AL.WebView.Managers;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Newtonsoft.Json;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
	public class EntryRulesBannerViewModel : BaseScrollableItemViewModel, IClickable
	{
		/// <summary>
		/// Empty by default and internal, so it is not bound from JSON. GenerateUrl skips
		/// regeneration until a caller sets it.
		/// </summary>
		internal string CacheKey { get; set; } = string.Empty;
		internal string ItineraryId { get; set; } = string.Empty;
		protected const string FallbackUrl = "https://www.flights.example/FAQ#!/";


		public bool Enabled { get; set; } = true;

		private IWebViewLauncher _webLauncher;

		private IWebViewLauncher WebLauncher => _webLauncher ?? (_webLauncher = App.IoCContainer.Resolve<IWebViewLauncher>());

		private WebManager _webManager;
		protected WebManager WebManager => _webManager ?? (_webManager = App.IoCContainer.Resolve<WebManager>());

		public bool Visible { get; set; }
		public string Title { get; set; }
		public string Subtitle { get; set; }
		public string LearnMore { get; set; }
		public string Url { get; set; }

		public void OnClick()
		{
			if (!Enabled)
			{
				return;
			}

			// Runs on every click and overwrites Url whenever the required key is set, so a
			// configured Url is replaced by the generated one.
			GenerateUrl();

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

		protected virtual void GenerateUrl()
		{
			if (string.IsNullOrEmpty(CacheKey))
			{
				return;
			}

			// CacheKey and ItineraryId are format arguments 0 and 1. The web manager's request
			// supplies the final Url.
			var url = string.Format(GlobalConstants.WebSite.EntryRulesUrl, CacheKey, ItineraryId);
			Url = WebManager.GetRequest(url, "", true, null).Url;
		}

		#region Results

		internal static EntryRulesBannerViewModel GetDefaultResultsModel()
		{
			return new EntryRulesBannerViewModel
			{
				Visible = true,
				Title = AppStrings.EntryRulesBanner_CovidText,
					Subtitle = "Check latest destination entry rules", 
				LearnMore = AppStrings.EntryRulesBanner_LearnMore,
				Url = FallbackUrl
			};
		}

		/// <summary>
		/// Only an exception falls back to the default. A config value that deserializes to null
		/// returns null.
		/// </summary>
		internal static EntryRulesBannerViewModel GetResultsBannerModel()
		{
			try
			{
				var remoteConfigData = RemoteConfigManager.Instance.GetString(GlobalConstants.RemoteConfig.EntryRulesResultsModelKey);
				return JsonConvert.DeserializeObject<EntryRulesBannerViewModel>(remoteConfigData);
			}
			catch (Exception)
			{
				return GetDefaultResultsModel();
			}
		}

		#endregion

		#region Offer

		internal static EntryRulesBannerViewModel GetDefaultOfferModel()
		{
			return new EntryRulesBannerViewModel
			{
				Visible = true,
				Title = AppStrings.EntryRulesBanner_CovidText,
					Subtitle = "Check latest entry and transit rules", 
				LearnMore = AppStrings.EntryRulesBanner_LearnMore,
				Url = FallbackUrl
			};
		}

		internal static EntryRulesBannerViewModel GetOfferBannerModel()
		{
			try
			{
				var remoteConfigData = RemoteConfigManager.Instance.GetString(GlobalConstants.RemoteConfig.EntryRulesOfferModelKey);
				return JsonConvert.DeserializeObject<EntryRulesBannerViewModel>(remoteConfigData);
			}
			catch (Exception)
			{
				return GetDefaultOfferModel();
			}
		}

		#endregion
	}

	public sealed class TripDetailEntryRulesBannerViewModel : EntryRulesBannerViewModel
	{
		/// <summary>
		/// Excluded from JSON in both directions, so the caller must set it.
		/// </summary>
		[JsonIgnore]
		internal bool IsSharedTrip { get; set; }

		protected override void GenerateUrl()
		{
			if (string.IsNullOrEmpty(ItineraryId))
			{
				return;
			}

			// The flag is formatted with bool.ToString, giving "True" or "False" in the URL.
			var url = string.Format(GlobalConstants.WebSite.EntryRulesTripDetailsUrl, ItineraryId, IsSharedTrip);
			Url = WebManager.GetRequest(url, "", true, null).Url;
		}

		internal static TripDetailEntryRulesBannerViewModel GetDefaultModelForTripDetails()
		{
			return new TripDetailEntryRulesBannerViewModel
			{
				Visible = true,
				Title = AppStrings.EntryRulesBanner_CovidText,
					Subtitle = "Check latest destination entry rules", 
				LearnMore = AppStrings.EntryRulesBanner_LearnMore,
				Url = FallbackUrl
			};
		}

		/// <summary>
		/// As with the base factories, only an exception leads to the default, and a null
		/// deserialization result is returned as null.
		/// </summary>
		internal static TripDetailEntryRulesBannerViewModel GetTripDetailsBannerModel()
		{
			try
			{
				var remoteConfigData = RemoteConfigManager.Instance.GetString(GlobalConstants.RemoteConfig.EntryRulesTripDetailsModelKey);
				return JsonConvert.DeserializeObject<TripDetailEntryRulesBannerViewModel>(remoteConfigData);
			}
			catch (Exception)
			{
				return GetDefaultModelForTripDetails();
			}
		}
	}
}
