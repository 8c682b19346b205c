/*
 * Common shape of cache rows: a Data string stored under a CacheId, which a unique index keeps
 * single per table, plus a TimeToDie expiry.
 */
using System;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using SQLite;

namespace Dormevel.Mobile.Core.DAL.Entities.Cache
{
	public abstract class BaseCacheEntity : IEntity, IMortalEntity
	{
		public long Id { get; set; }
		public string UserId { get; set; }

		[Indexed(Name = "cache_id", Order = 1, Unique = true)]
		public string CacheId { get; set; }
		public string Data { get; set; }

		public DateTime TimeToDie { get; set; }
	}
}
