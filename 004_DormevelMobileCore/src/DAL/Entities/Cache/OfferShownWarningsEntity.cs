/*
 * Cache table with the BaseCacheEntity shape, but without the UserlessEntity marker that the other
 * cache tables carry.
 */
namespace Dormevel.Mobile.Core.DAL.Entities.Cache
{
	public class OfferShownWarningsEntity : BaseCacheEntity
	{
	}
}
