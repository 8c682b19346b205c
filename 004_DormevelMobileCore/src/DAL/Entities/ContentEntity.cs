/*
 * Stores a piece of content text as an entity marked UserlessEntity.
 */
using Dormevel.Mobile.Core.DAL.Entities.Common;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    [UserlessEntity]
    public sealed class ContentEntity:BaseEntity
    {
        public string Content { get; set; }
    }
}
