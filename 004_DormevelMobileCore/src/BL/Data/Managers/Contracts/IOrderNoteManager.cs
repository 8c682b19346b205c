/*
 * Contract for order notes: reading notes, getting a draft or a new note, saving and sending,
 * handling attachments, and downloading every note of an order. SaveNote returns a long, the same
 * type GetNote takes as its id alongside the order id. SendNote and the attachment downloads
 * accept a CancellationToken.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IOrderNoteManager
    {
        OrderNoteViewModel GetNote(long id, string orderId);
        OrderNoteViewModel GetDraftOrNew(string orderId);
        List<OrderNoteViewModel> GetNotes(string orderId);

        OrderNoteConfig GetConfig();

        long SaveNote(IOrderNoteViewModel orderNoteViewModel);

        Task SendNote(IOrderNoteViewModel orderNoteViewModel, CancellationToken cancellationToken);

        void RemoveAttachment(NoteAttachmentViewModel model);

        void SaveAttachment(Stream attachmentData, string filename, IOrderNoteViewModel note);

        Task DownloadOrderNotes(string orderId);

        /// <summary>
        /// GetAttachment yields a string while GetAttachmentContent yields raw bytes, and both take
        /// the order id with the attachment view model.
        /// </summary>
        Task<string> GetAttachment(string orderId, NoteAttachmentViewModel noteAttachment, CancellationToken token);

        Task<byte[]> GetAttachmentContent(string orderId, NoteAttachmentViewModel noteAttachment, CancellationToken token);

        void MarkAsViewed(string orderId);

        /// <summary>
        /// Keyed by order id, note id and file name, not by the attachment view model.
        /// </summary>
        bool IsAttachmentContentLoaded(string orderId, long noteId, string fileName);
    }
}
