/*
 * Downloads the notes of one order on a forced update and reports the outcome through a single
 * OrderNotesUpdateFinished event. A force call passes the order id as its first argument.
 * GetForceUpdateParams wraps that id in an OrderNoteUpdateItem, and ProceedUpdateWithParams hands
 * it to the order note manager.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Model;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters
{
	public class OrderNotesUpdater : BaseUpdater
	{
		readonly IOrderNoteManager _orderNoteManager;

		public OrderNotesUpdater(IUpdaterDeposit updaterDeposit, IAppSettingsManager settingsManager, ILogger logger,
			IOrderNoteManager orderNoteManager)
			: base(UpdateType.OrderNotes, updaterDeposit, settingsManager, logger)
		{
			_orderNoteManager = orderNoteManager;
		}

		protected override BaseUpdateItem GetForceUpdateParams(object[] args)
		{
			// With no arguments there is nothing to fetch, so null is returned; any other argument
			// becomes the id through ToString.
			if (args == null || args.Length == 0)
				return null;

			return new OrderNoteUpdateItem(args[0].ToString());
		}

		protected override BaseUpdateItem GetUpdateParams()
		{
			// Scheduled runs build no parameters; a null item that reaches ProceedUpdateWithParams
			// gets a failed finish event and no download.
			return null;
		}

		protected override async Task ProceedUpdateWithParams(BaseUpdateItem updateParams, RequestPriority priority)
		{
			var finishedMessage = new OrderNotesUpdateFinished(false, UpdateType.OrderNotes, null);
			if (updateParams == null)
			{
				eventAggregator.Publish(finishedMessage);
				return;
			}
			// Any other update item type is handled like null: one failed finish event and no
			// download.
			if (!(updateParams is OrderNoteUpdateItem orderNotesParams))
			{
				eventAggregator.Publish(finishedMessage);
				return;
			}

			try
			{
				await _orderNoteManager.DownloadOrderNotes(orderNotesParams.OrderId).ConfigureAwait(false);
				finishedMessage.IsSuccess = true;
				eventAggregator.Publish(finishedMessage);
			}
			catch (Exception e)
			{
				// The exception travels in a new event, so subscribers can tell a failed download
				// from missing parameters.
				Logger.Error(Caller, e.Message, e);
				eventAggregator.Publish(new OrderNotesUpdateFinished(false, UpdateType.OrderNotes, e));
			}
		}
	}

	public sealed class OrderNoteUpdateItem : BaseUpdateItem
	{
		public string OrderId { get; set; }

		public OrderNoteUpdateItem(string orderId) : base(UpdateType.OrderNotes)
		{
			OrderId = orderId;
		}
	}

	public sealed class OrderNotesUpdateFinished : UpdateFinishedEventArgs
	{
		public OrderNotesUpdateFinished(bool isSuccess, UpdateType type, Exception error = null) 
			: base(isSuccess, type, error)
		{ }
	}
}
