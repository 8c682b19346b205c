using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.FareRules;
using Dormevel.Mobile.Core.SL.Exceptions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails
{
	/// <summary>
	/// Класс, описывающий параметры навигации на экран правил перелета из избранного
	/// </summary>
	public class FavoriteItineraryFareRulesNavigationParameter
	{
		/// <summary>
		/// Подпись итинерария, для которого запрашиваются правила перелета
		/// </summary>
		public string ItinerarySignature { get; set; }
	}
}
