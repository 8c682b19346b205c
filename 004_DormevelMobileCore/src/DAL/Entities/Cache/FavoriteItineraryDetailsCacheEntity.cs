/*
 * Cache table for favorite itinerary details, marked as not bound to a user.
 */
using Dormevel.Mobile.Core.DAL.Entities.Common;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using SQLite;

namespace Dormevel.Mobile.Core.DAL.Entities.Cache
{
    [UserlessEntity]
    public class FavoriteItineraryDetailsCacheEntity : BaseCacheEntity
	{
    }
}
