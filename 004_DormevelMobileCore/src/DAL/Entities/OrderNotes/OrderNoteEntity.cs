/*
 * One order note stored through sqlite-net, indexed by user and order id, carrying its type, text,
 * viewed state, sent and saved UTC times, and flags.
 */
using SQLite;
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;

namespace Dormevel.Mobile.Core.DAL.Entities.OrderNotes
{
    public sealed class OrderNoteEntity : IOrderNoteEntity, IEntityWithExternalId<string>
    {
        public long Id { get; set; }
        [Indexed(Name = "AttachmentUserId")]
        public string UserId { get; set; }
        [Indexed(Name = "NoteOrderId")]
        public string OrderId { get; set; }
        public string ExternalId { get; set; }
        public OrderNoteType NoteType { get; set; }
        public string Text { get; set; }
        public bool IsViewed { get; set; }
        public DateTime NoteSentDateUtc { get; set; }
        public DateTime NoteSavedDateUtc{ get; set; }
        public bool HasAttachments { get; set; }
        public bool RequiresFurtherAssistance { get; set; }
        public bool ContainsPaymentDocuments { get; set; }

        /// <summary>
        /// Ignore keeps the attachment array out of the table, so it is neither saved with the note
        /// nor filled when the note is loaded.
        /// </summary>
        [Ignore]
        public AttachmentEntity[] Attachments { get; set; }
    }
}
