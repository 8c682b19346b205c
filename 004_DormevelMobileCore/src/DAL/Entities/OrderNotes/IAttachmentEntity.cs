/*
 * Describes a stored attachment tied to a message through MessageId, with an external id, file
 * name and size.
 */
using Dormevel.Mobile.Core.DAL.Entities.Contracts;

namespace Dormevel.Mobile.Core.DAL.Entities.OrderNotes
{
    public interface IAttachmentEntity : IEntity
    {
        long MessageId { get; set; }

        string ExternalId { get; set; }

        string FileName { get; set; }

        long Size { get; set; }
    }
}
