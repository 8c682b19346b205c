/*
 * Gives paged access to feed items stored in the local repository, removes items on the server and
 * then locally, and marks items viewed through the shared items viewer. It subscribes to
 * past-search change messages at construction; on each message it drops feed items whose search no
 * longer exists and resets the feed badge to the unviewed count. It can also look up the past
 * search that matches an item's signature and map it to a list view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.Feed;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.MySearches;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.Models.Deals;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.DAL.Entities.Deals;
using Dormevel.Mobile.Core.DAL.Entities.Feed;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.Utils.Analytics;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
	public class FeedManager : BaseManager, IFeedManager, ISubscriber<PastSearchesChangedMessage>
	{
		protected override string Caller => "FeedManager";

		private IFeedRepository _feedRepository;
		private IFeedService _feedService;
		private IPastSearchesManager _pastSearchesManager;
		private IBadgeManager _badgeManager;
		private IItemsViewer _itemsViewer;
		private IAuthenticationManager _authenticationManager;
		private IOneShotActionManager _oneShotManager;

		private AnalyticsUserPropertiesManager _analyticsUserProperties;
		/// <summary>
		/// Resolved from the container on first access and cached in the field afterwards.
		/// </summary>
		private AnalyticsUserPropertiesManager AnalyticsUserProperties => _analyticsUserProperties ?? (_analyticsUserProperties = App.IoCContainer.Resolve<AnalyticsUserPropertiesManager>());

		private IAppState _appState;
		private IAppState AppState => _appState ?? (_appState = App.IoCContainer.Resolve<IAppState>());


		public FeedManager(IFeedRepository feedRepository,
							IFeedService feedService,
							IPastSearchesManager pastSearchesManager,
							IBadgeManager badgeManager,
							IItemsViewer itemsViewer,
							IAuthenticationManager authenticationManager,
							IOneShotActionManager oneShotManager)
		{
			_feedRepository = feedRepository;
			_feedService = feedService;
			_pastSearchesManager = pastSearchesManager;
			_badgeManager = badgeManager;
			_itemsViewer = itemsViewer;
			_authenticationManager = authenticationManager;
			_oneShotManager = oneShotManager;
			// Subscription happens once per instance, so each change message triggers HandleEvent
			// on this manager.
			EventHub.Subscribe<PastSearchesChangedMessage>(this);
		}

		public void HandleEvent(PastSearchesChangedMessage message)
		{
			try
			{
				_feedRepository.RemoveItemsWithoutSearch();
				SetUnviewedCountToBadge();
			}
			catch (Exception ex)
			{
				// Errors are logged and not rethrown, so a failed cleanup does not propagate to
				// the event publisher.
				Logger.Error(Caller, ex.Message, ex);
			}
		}

		public List<FeedItemViewModel> GetFeedPage(int pageNumber, int pageCapacity, int removedItemsOffset = 0)
		{
			// Pages are 1-based; any non-positive page or capacity, or a negative offset, returns
			// null rather than throwing.
			if (pageNumber <= 0 || pageCapacity <= 0 || removedItemsOffset < 0) return null;

			// Skip count adds the removed-items offset to compensate for rows already deleted from
			// earlier pages. For example, page 3, capacity 20 and offset 2 skips 42 rows and takes
			// 20.
			var items = _feedRepository.GetRange((pageNumber - 1) * pageCapacity + removedItemsOffset, pageCapacity);
			if (items == null) return null;

			return items.ToList();
		}

		public async Task DeleteItem(long id, RequestPriority priority = RequestPriority.UserInitiated)
		{
			var item = _feedRepository.FirstOrDefault(i => i.Id == id);
			if (item == null)
				throw new ArgumentException(nameof(id));

			try
			{
				// The server delete runs first, so if it throws, the local row is kept and the
				// exception is logged and rethrown.
				await _feedService.DeleteFeedItem(item.ExternalId, priority);
				_feedRepository.Delete(item.Id);
			}
			catch (Exception ex)
			{
				Logger.Error(Caller, ex.Message, ex);
				throw;
			}
		}

		public async Task SetItemsViewed()
		{
			try
			{
				// Failures are logged and swallowed, so the caller never sees an error from
				// marking items viewed.
				await _itemsViewer.SetItemsViewed(_feedRepository, BadgeType.FeedUpdate);
			}
			catch (Exception ex)
			{
				Logger.Error(Caller, ex.Message, ex);
			}
		}

		public MySearchItemViewModel GetRelatedMySearchItem(ISignatureContaining signatureEntity)
		{
			if (signatureEntity == null)
				return null;

			// Returns null when the item has no matching past search, as well as when the argument
			// is null.
			AirPastSearchEntity relatedEntity = _pastSearchesManager.GetAirPastSearchBySignature(signatureEntity.Signature);
			if (relatedEntity == null) return null;

			return AirPastSearchMapper.ToViewModel<MySearchItemViewModel, AirPastSearchEntity>(relatedEntity);
		}

		private void SetUnviewedCountToBadge()
		{
			var count = _feedRepository.GetNotViewedItemsCount();
			_badgeManager.SetBadgeCount(BadgeType.FeedUpdate, count);
		}
	}
}
