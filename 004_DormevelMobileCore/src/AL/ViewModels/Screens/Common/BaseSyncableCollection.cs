using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Common
{
	/// <summary>
	/// Base for list screens kept in local storage and synced from the API by the updater of
	/// DataType. Items are read from storage off the calling thread; every read publishes
	/// LoadFinishedMessage, and a finished update of DataType or of an additional type reloads
	/// the list.
	/// </summary>
	public abstract class BaseSyncableCollection<TNavParam, TItem, TDataPrepared> : BaseScreenViewModel<TNavParam>,
		ISubscriber<UpdateFinishedEventArgs>
		where TNavParam : class
		where TItem : class
		where TDataPrepared : EventMessage
	{
		private IUpdateManager _updateManager;
		private ILoadingStatusManager _loadingStatusManager;
		private IAuthenticationManager _authManager;
		private EmptyStateViewModel _emptyStateViewModel;

		private IUpdateManager UpdateManager => _updateManager ?? (_updateManager = IoCContainer.Resolve<IUpdateManager>());
		private ILoadingStatusManager LoadingStatusManager => _loadingStatusManager ?? (_loadingStatusManager = IoCContainer.Resolve<ILoadingStatusManager>());
		private IAuthenticationManager AuthManager => _authManager ?? (_authManager = IoCContainer.Resolve<IAuthenticationManager>());

		protected abstract string Caller { get; }

		/// <summary>
		/// Published after each read from storage.
		/// </summary>
		protected abstract TDataPrepared LoadFinishedMessage { get; }

		protected abstract UpdateType DataType { get; }

		public abstract string ScreenSourceCode { get; }

		/// <summary>
		/// Null until the first read from storage.
		/// </summary>
		public List<TItem> Items { get; protected set; }

		public bool Updating { get; set; }

		/// <summary>
		/// Not empty before the first read, so no empty state shows while nothing is loaded.
		/// </summary>
		public virtual bool IsEmptyList => Items != null && Items.Count == 0;

		public EmptyStateViewModel EmptyStateViewModel => _emptyStateViewModel ?? (_emptyStateViewModel = GetEmptyState());

		protected BaseSyncableCollection()
		{
			EventHub.Subscribe<UpdateFinishedEventArgs>(this);
		}

		protected abstract List<TItem> LoadDataFromStorage();

		protected abstract EmptyStateViewModel GetEmptyState();

		protected virtual string GetEmptyStateDataTypeFailedText() => string.Empty;

		protected virtual string GetEmptyStateDownloadingText() => string.Empty;

		protected virtual string GetEmptyStateNormalText() => string.Empty;

		protected virtual void EmptyStateBottomButtonTap()
		{
		}

		/// <summary>
		/// Other update types whose finish also reloads the list.
		/// </summary>
		protected virtual UpdateType[] GetAdditionalDataTypes() => new UpdateType[0];

		/// <summary>
		/// Arguments handed to the forced update of the list's data.
		/// </summary>
		protected virtual object[] GetUpdateParameters() => new object[0];

		protected virtual string GetMiddleText(LoadingStatus status)
		{
			return GetLoadingStatusText(status, !IsEmptyList, GetEmptyStateDownloadingText(), GetEmptyStateNormalText(),
				GetEmptyStateDataTypeFailedText());
		}

		/// <summary>
		/// Empty state of the screen type: the middle button opens the search form and the bottom
		/// one runs EmptyStateBottomButtonTap.
		/// </summary>
		protected EmptyStateViewModel GetEmptyState(ScreenType screenType)
		{
			return new EmptyStateViewModel(screenType)
			{
				MiddleButtonTap = OpenSearchForm,
				BottomButtonTap = EmptyStateBottomButtonTap
			};
		}

		/// <summary>
		/// Forces the update of DataType and then reads the list again.
		/// </summary>
		public virtual async Task SyncDataFromApi()
		{
			await ForceUpdate(DataType, true).ConfigureAwait(false);
			await LoadFromStorage().ConfigureAwait(false);
		}

		protected Task ForceUpdate(UpdateType updateType, bool raiseEvents)
		{
			return UpdateManager.ForceUpdate(updateType, RequestPriority.UserInitiated, raiseEvents, false, GetUpdateParameters());
		}

		/// <summary>
		/// Fire-and-forget read; failures are logged.
		/// </summary>
		protected async void TryLoadFromStorage()
		{
			try
			{
				await LoadFromStorage().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				Logger.Error(Caller, ex.Message, ex);
			}
		}

		protected Task LoadFromStorage()
		{
			return Task.Run(() =>
			{
				Items = LoadDataFromStorage();
				RefreshEmptyState();
				EventHub.Publish(LoadFinishedMessage);
			});
		}

		public void HandleEvent(UpdateFinishedEventArgs message)
		{
			if (message.Type == DataType || GetAdditionalDataTypes().Contains(message.Type))
			{
				TryLoadFromStorage();
			}
		}

		private void RefreshEmptyState()
		{
			var emptyState = EmptyStateViewModel;

			if (!IsEmptyList)
			{
				emptyState.Status = EmptyStateStatus.Hidden;
				return;
			}

			var status = LoadingStatusManager.GetLoadingStatusByType(DataType);

			if (!AuthManager.IsLoggedIn)
				emptyState.Status = EmptyStateStatus.NotLoggedIn;
			else if (status == LoadingStatus.InProgress)
				emptyState.Status = EmptyStateStatus.Downloading;
			else
				emptyState.Status = EmptyStateStatus.LoggedIn;

			emptyState.MiddleText = GetMiddleText(status);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				EventHub.Unsubscribe<UpdateFinishedEventArgs>(this);
				_emptyStateViewModel?.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
