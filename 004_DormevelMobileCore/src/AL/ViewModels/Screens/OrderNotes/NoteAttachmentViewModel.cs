/*
 * Wraps one stored attachment entity for display. It copies the entity's ids, file name and size,
 * keeps the order id, and works out the extension and whether the file is an image. Checks for
 * loaded content and downloads go to the order note manager, and the logger is resolved from the
 * app container only when first needed.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.DAL.Entities.OrderNotes;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes
{
	public sealed class NoteAttachmentViewModel
	{
		private readonly IOrderNoteManager _orderNoteManager;

		private ILogger _logger;
		/// <summary>
		/// Resolved on first use and then cached in _logger.
		/// </summary>
		private ILogger Logger => _logger ?? (_logger = App.IoCContainer.Resolve<ILogger>());

		public long Id { get; private set; }
		public long NoteId { get; private set; }
		public string FileName { get; private set; }
		public string Ext { get; private set; }
		public long SizeBytes { get; private set; }
		public string OrderId { get; private set; }
		public bool Removable { get; internal set; }
		public bool IsImage { get; private set; }
		public bool ContentLoaded => _orderNoteManager.IsAttachmentContentLoaded(OrderId, NoteId, FileName);
		/// <summary>
		/// The preview shows only for non-removable image attachments whose content is already
		/// loaded.
		/// </summary>
		public bool PreviewVisible => !Removable && IsImage && ContentLoaded;

		public NoteAttachmentViewModel(string orderId, IAttachmentEntity entity, IOrderNoteManager orderNoteManager)
		{
			// With a null entity the constructor returns early, leaving the manager null and every
			// property at its default.
			if (entity == null)
				return;

			_orderNoteManager = orderNoteManager;
			Id = entity.Id;
			NoteId = entity.MessageId;
			FileName = entity.FileName;
			Ext = Path.GetExtension(FileName);
			IsImage = Ext.IsImageExtension();
			SizeBytes = entity.Size;
			OrderId = orderId;
		}

		/// <summary>
		/// Returns the manager's task as it is. Only exceptions thrown synchronously by the call
		/// are caught, logged and turned into a null task; failures inside the returned task reach
		/// whoever awaits it.
		/// </summary>
		public Task<byte[]> GetAttachmentBytes()
		{
			try
			{
				var cts = new CancellationTokenSource();

				return _orderNoteManager.GetAttachmentContent(OrderId, this, cts.Token);
			}
			catch (DormevelException ex)
			{
				Logger.Error(nameof(NoteAttachmentViewModel), ex.Message, ex);
				return null;
			}
			catch (Exception ex)
			{
				Logger.Error(nameof(NoteAttachmentViewModel), ex.Message, ex);
				return null;
			}
		}
	}
}
