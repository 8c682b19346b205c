/*
 * Caches a search result payload under a signature whose unique index allows one row per value.
 * Each row also holds an expiry time in TimeToDie and an active-result flag; it is marked
 * UserlessEntity.
 */
using System;
using Dormevel.Mobile.Core.DAL.Entities.Common;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using SQLite;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    [UserlessEntity]
    public class LightSearchResultsCacheEntity : IEntity, ISignatureContaining
    {
        public long Id { get; set; }
        public string UserId { get; set; }
        [Indexed(Name = "signature", Order = 1, Unique = true)]
        public string Signature { get; set; }
        public DateTime TimeToDie { get; set; }
        public bool IsActiveResult { get; set; }
        public string ResultData { get; set; }
    }
}
