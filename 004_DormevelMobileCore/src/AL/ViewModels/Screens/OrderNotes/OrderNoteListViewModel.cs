/*
 * Lists the notes of one order. The list is read from local storage each time the view appears,
 * and again when an OrderNoteSaved event arrives while the view is active. Each storage read also
 * starts an API sync: a visible one when storage is empty or a forced update was requested,
 * otherwise a silent one. Both kinds are throttled by ItsTimeToSync. Tapping a draft reopens it in
 * the add screen, and any other note opens the note screen; unviewed notes are marked as viewed in
 * the background.
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Common;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.Linq.Expressions;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes
{
	public sealed class OrderNoteListViewModel :
		BaseSyncableCollection<OrderNotesNavigationParameters, OrderNoteViewModel, OrderNotesDataPrepared>,
		ISubscriber<OrderNoteSaved>
	{
		protected override string Caller => nameof(OrderNoteListViewModel);
		/// <summary>
		/// Time of the last sync attempt. Until the first attempt it holds DateTime.MinValue, so
		/// the first interval check passes. It is set in finally, so failed syncs also count.
		/// </summary>
		private DateTime _lastSyncDateUtc;
		private TimeSpan _syncInterval = TimeSpan.FromMinutes(2);

		private readonly IOrderNoteManager _orderNoteManager;

		private OrderNotesDataPrepared _dataPreparedMessage;
		private OrderNoteViewModel[] _sampleNotes;

		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		protected override OrderNotesDataPrepared LoadFinishedMessage =>
			_dataPreparedMessage ?? (_dataPreparedMessage = new OrderNotesDataPrepared());
		protected override UpdateType DataType => UpdateType.OrderNotes;
		public override string ScreenSourceCode => String.Empty;

		public string ScreenTitle => AppStrings.OrderNotes_TripAssistanceScreenTitle;
		public string ScreenSubtitle => string.Format(AppStrings.OrderNotes_TripAssistanceScreenSubtitle, NavigationParameter.OrderId);
		public string AddOrderNoteButtonTitle => AppStrings.OrderNotes_List_AddNoteButtonTitle;
		public string SampleNotesTitle => AppStrings.OrderNote_SampleNotesTitle;
		/// <summary>
		/// Built once on first access: an agent sample followed by a user sample.
		/// </summary>
		public OrderNoteViewModel[] SampleNotes => _sampleNotes ?? (_sampleNotes = GetSampleNotes());

		public OrderNoteListViewModel(IOrderNoteManager orderNoteManager)
		{
			_orderNoteManager = orderNoteManager;
		}

		public override void ViewCreated()
		{
			base.ViewCreated();

			// Subscribed here and unsubscribed in ViewDestroy, so saves from other screens, such
			// as the add screen, reach HandleEvent while this instance lives.
			EventHub.Subscribe<OrderNoteSaved>(this);
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();

			TryLoadFromStorage();
		}

		public override void ViewDestroy()
		{
			base.ViewDestroy();

			EventHub.Unsubscribe<OrderNoteSaved>(this);
		}

		public void OnAddOrderNote()
		{
			// Passes Id 0 with the order id; the add screen loads by order id through
			// GetDraftOrNew.
			Navigator.NavigateTo(new SingleScreen(typeof(AddOrderNoteViewModel),
				new OrderNoteNavigationParameter(0, NavigationParameter.OrderId)));
		}

		public void OnOrderNoteClick(OrderNoteViewModel orderNote)
		{
			// Drafts reopen in AddOrderNoteViewModel for editing, and every other note type opens
			// OrderNoteScreenViewModel.
			if (orderNote.NoteType == OrderNoteType.Draft)
			{
				Navigator.NavigateTo(new SingleScreen(typeof(AddOrderNoteViewModel),
					new OrderNoteNavigationParameter(orderNote.Id, NavigationParameter.OrderId)));
			}
			else
			{
				Navigator.NavigateTo(new SingleScreen(typeof(OrderNoteScreenViewModel),
					new OrderNoteNavigationParameter(orderNote.Id, NavigationParameter.OrderId)));
			}
		}

		protected override EmptyStateViewModel GetEmptyState()
		{
			var result = GetEmptyState(ScreenType.OrderNotes);
			result.AlwaysHideMiddleButton = true;

			return result;
		}

		protected override List<OrderNoteViewModel> LoadDataFromStorage()
		{
			// The stored notes are returned at once. The chosen sync is an async void call that is
			// not awaited, and either path still goes through ItsTimeToSync.
			var notes = _orderNoteManager.GetNotes(NavigationParameter.OrderId);

			if (notes.Count == 0 || NavigationParameter.ForceUpdateOnStart)
				TryDownloadData();
			else
				SilentSync();

			SetAsViewedIfNeeded(notes);

			return notes;
		}

		protected override string GetMiddleText(LoadingStatus status)
		{
			return AppStrings.OrderNotes_List_EmptyStateMiddleText;
		}

		protected override object[] GetUpdateParameters()
		{
			// The order id is the only update parameter.
			string[] result = { NavigationParameter.OrderId };

			return result;
		}

		/// <summary>
		/// Shows the updating state and an error dialog on failure; finally records the attempt
		/// time and clears Updating.
		/// </summary>
		private async void TryDownloadData()
		{
			if (!ItsTimeToSync())
				return;

			try
			{
				Updating = true;
				RaisePropertyChanged(() => Updating);

				await SyncDataFromApi();
			}
			catch (Exception ex)
			{
				Logger.Error(Caller, ex.Message, ex);
				ShowSomethingWentWrong(() => { }, ex);
			}
			finally
			{
				_lastSyncDateUtc = DateTime.UtcNow;
				Updating = false;
				RaisePropertyChanged(() => Updating);
			}
		}

		public void HandleEvent(OrderNoteSaved message)
		{
			// Ignored while the view is inactive; ViewAppeared reloads anyway.
			if (IsViewActive)
				TryLoadFromStorage();
		}

		/// <summary>
		/// Runs on a background task. MarkAsViewed is called for the whole order when any note is
		/// unviewed, and errors are only logged.
		/// </summary>
		private void SetAsViewedIfNeeded(List<OrderNoteViewModel> notes)
		{
			if (notes == null || notes.Count == 0)
				return;

			Task.Run(() =>
			{
				try
				{
					if (notes.Any(n => !n.IsViewed))
						_orderNoteManager.MarkAsViewed(NavigationParameter.OrderId);
				}
				catch (Exception ex)
				{
					Logger.Error(Caller, ex.Message, ex);
				}
			});
		}

		/// <summary>
		/// Works like TryDownloadData without the updating indicator or the error dialog; failures
		/// are only logged.
		/// </summary>
		private async void SilentSync()
		{
			if (!ItsTimeToSync())
				return;

			try
			{
				await SyncDataFromApi();
			}
			catch (Exception ex)
			{
				Logger.Error(Caller, ex.Message, ex);
			}
			finally
			{
				_lastSyncDateUtc = DateTime.UtcNow;
			}
		}

		/// <summary>
		/// A forced update is used up once: the flag is cleared and true is returned. Otherwise the
		/// result is true only when more than two minutes have passed since the last attempt, so
		/// after a sync at minute 0 a check at 1:30 is false and one at 2:01 is true.
		/// </summary>
		private bool ItsTimeToSync()
		{
			if (NavigationParameter.ForceUpdateOnStart)
			{
				NavigationParameter.ForceUpdateOnStart = false;
				return true;
			}

			return DateTime.UtcNow - _lastSyncDateUtc > _syncInterval;

		}

		private OrderNoteViewModel[] GetSampleNotes() =>
			new[]
			{
				OrderNoteViewModel.GetAgentSample(),
				OrderNoteViewModel.GetUserSample()
			};
	}
}
