/*
 * Describes a stored note on an order: its external id, type, text, viewed flag, sent and saved
 * UTC times, assistance and payment flags, and attached files.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;

namespace Dormevel.Mobile.Core.DAL.Entities.OrderNotes
{
    public interface IOrderNoteEntity : IEntity
    {
        string OrderId { get; set; }

        string ExternalId { get; set; }

        OrderNoteType NoteType { get; set; }

        string Text { get; set; }

        bool IsViewed { get; set; }

        DateTime NoteSentDateUtc { get; set; }

        DateTime NoteSavedDateUtc { get; set; }

        /// <summary>
        /// HasAttachments is a property of its own, apart from the Attachments array, and the
        /// interface itself does not keep the two in step.
        /// </summary>
        bool HasAttachments { get; set; }
        bool RequiresFurtherAssistance { get; set; }
        bool ContainsPaymentDocuments { get; set; }

        AttachmentEntity[] Attachments { get; set; }
    }
}
