/*
 * Stores a OneShotActionType together with a version string, as a UserlessEntity that implements
 * IEntity directly rather than deriving from BaseEntity.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.DAL.Entities.Common;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    [UserlessEntity]
    public class OneShotActionEntity : IEntity
    {
        public long Id { get; set; }
        public string UserId { get; set; }
        public OneShotActionType Type { get; set; }
        public string Version { get; set; }
    }
}
