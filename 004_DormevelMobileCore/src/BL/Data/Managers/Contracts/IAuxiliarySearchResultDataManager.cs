/*
 * Supplies lookup data for search results. LoadAirlineNames takes a search result and AirlineNames
 * exposes airline names, while GetCityLocations resolves city locations for an array of IDs and
 * CityNames exposes city locations.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
	public interface IAuxiliarySearchResultDataManager
	{
		AirlineNameNativeApiModel[] AirlineNames { get; }

		ICityLocation[] CityNames { get; }

		Task LoadAirlineNames(AirItinerarySearchResultNativeApiModel result);

		Task<ICityLocation[]> GetCityLocations(string[] requestedIds);
	}
}
