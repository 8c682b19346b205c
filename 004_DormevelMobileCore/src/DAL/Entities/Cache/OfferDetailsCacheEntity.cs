/*
 * Cache table for offer details, marked as user-independent.
 */
using Dormevel.Mobile.Core.DAL.Entities.Common;

namespace Dormevel.Mobile.Core.DAL.Entities.Cache
{
    [UserlessEntity]
    public class OfferDetailsCacheEntity : BaseCacheEntity
	{
    }
}
