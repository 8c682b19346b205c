/*
 * Caches a price prediction as text under a signature whose unique index keeps one row per value.
 * The update time in UTC and today's date and amount are stored alongside; the entity is marked
 * UserlessEntity.
 */
using System;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.DAL.Entities.Common;
using SQLite;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    [UserlessEntity]
    public class PricePredictCacheEntity : IEntity, ISignatureContaining
    {
		public long Id { get; set; }
		public string UserId { get; set; }
		public DateTime UpdateDateUtc { get; set; }
        [Indexed(Name = "ppsignature", Order = 1, Unique = true)]
        public string Signature { get; set; }
        public string CachedPredict { get; set; }
        public DateTime TodayDate { get; set; }
        public decimal TodayAmount { get; set; }
    }
}
