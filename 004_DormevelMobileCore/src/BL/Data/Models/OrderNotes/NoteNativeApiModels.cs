/*
 * Request and response shapes for order notes exchanged with the native API. A save request sends
 * note text, two flags and attachments whose Content travels inline. The save response returns the
 * new note id with attachment ids and names, and the list response returns notes with their
 * attachments. ProtoAttachmentApiModel adds a local note link to an attachment.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.OrderNotes
{
    using System;
    using Dormevel.Mobile.Core.BL.Data.Managers;
    using Newtonsoft.Json;

    public sealed class SaveOrderNoteNativeApiRequest
    {
        public string OrderId { get; set; }

        public string Text { get; set; }

        public bool ContainsPaymentDocs { get; set; }

        public bool IsReplyRequired { get; set; }

        public SaveNoteAttachmentNativeApiModel[] Attachments { get; set; }

        /// <summary>
        /// Serializes the whole request, attachment Content included, so the result can be large.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public struct SaveNoteAttachmentNativeApiModel
    {
        public string Id { get; set; }

        public string FileName { get; set; }

        public string Content { get; set; }
    }

    public sealed class SaveOrderNoteNativeApiResponse
    {
        public string NoteId { get; set; }

        public NoteAttachmentNativeApiModel[] Attachments { get; set; }
    }

    public sealed class OrderNotesNativeApiResponse
    {
        public NoteNativeApiModel[] Notes { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public sealed class NoteNativeApiModel : IDtoWithId<string>
    {
        public string Id { get; set; }

        public string Text { get; set; }

        public bool IsOwner { get; set; }

        public DateTime DatePosted { get; set; }

        public NoteAttachmentNativeApiModel[] Attachments { get; set; }
    }

    public class NoteAttachmentNativeApiModel
    {
        public string Id { get; set; }

        public string FileName { get; set; }
    }

    /// <summary>
    /// Because LocalNoteId is internal, Json.NET does not read or write it under default settings.
    /// The inherited Id property satisfies IDtoWithId.
    /// </summary>
    public class ProtoAttachmentApiModel : NoteAttachmentNativeApiModel, IDtoWithId<string>
    {
        /// <summary>
        /// External Id used by mobile app to represent links b/w Notes(DealOrderNotesEntity) and attachments(DealNotesAttachmentsEntity)
        /// </summary>
        internal long LocalNoteId;
    }
}
