/*
 * Stores a location string with its posting time in UTC, under a LocationKey whose unique index
 * allows each key only once. RecentLocationRepository orders and trims these rows by the posting
 * time.
 */
using System;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.DAL.Entities.Common;
using SQLite;

namespace Dormevel.Mobile.Core.DAL.Entities
{
    [UserlessEntity]
    public sealed class RecentLocationEntity : IEntity
    {
        public long Id { get; set; }
        public string UserId { get; set; }
        public DateTime DatePostedUtc { get; set; }
        public string Location { get; set; }
        [Indexed(Name = "RecentLocationKey", Order = 1, Unique = true)]
        public string LocationKey { get; set; }
    }
}
