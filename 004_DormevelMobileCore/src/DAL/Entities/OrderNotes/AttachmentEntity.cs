using SQLite;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;

namespace Dormevel.Mobile.Core.DAL.Entities.OrderNotes
{
    /// <summary>
    /// Attachment row tied to a user and to its note through MessageId; ExternalId is the remote
    /// identifier.
    /// </summary>
    public class AttachmentEntity : IAttachmentEntity, IEntityWithExternalId<string>
    {
        public long Id { get; set; }

        /// <summary>
        /// The index named "NoteUserId" sits on the attachment table; the note entity uses
        /// "AttachmentUserId" for its own user column.
        /// </summary>
        [Indexed(Name = "NoteUserId")]
        public string UserId { get; set; }
        public long MessageId { get; set; }
        public string ExternalId { get; set; }
        public string FileName { get; set; }
        public long Size { get; set; }
    }

    /// <summary>
    /// This class is needed for associating order notes with order entities that have not been saved to the
    /// database yet (as long as they are saved in the same transaction). Because we are using the
    /// sqlite-net ORM, saving entities would not result in updating the original object if the object is new
    /// (has 0 for its id property). By using this proto class and first saving all proto entities with their
    /// PARENT entity external ids (along with making a note of the file names for each proto
    /// entity because it is impossible to find a proto entity in the flattened list), then we can set all
    /// PARENT entities' ids and then after that set PROTOTYPE entities ids to ones that were just recently set in
    /// their respective prototype order objects
    /// </summary>
    internal sealed class ProtoAttachment : AttachmentEntity
    {
        /// <summary>
        /// Holds the parent note's external id until the saved note's Id is known and copied into
        /// MessageId.
        /// </summary>
        internal string ExteranlMessageId;
    }
}
