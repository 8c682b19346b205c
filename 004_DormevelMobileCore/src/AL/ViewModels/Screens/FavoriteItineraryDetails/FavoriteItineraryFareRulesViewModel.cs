using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.FareRules;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails
{
	/// <summary>
	/// Класс, отвечающий за вью-модель экрана правил перелета, вызываемого
	/// из окна детализации избранного
	/// </summary>
	/// <seealso cref="BaseFareRulesViewModel{FavoriteItineraryFareRulesNavigationParameter}" />
	public sealed class FavoriteItineraryFareRulesViewModel : BaseFareRulesViewModel<FavoriteItineraryFareRulesNavigationParameter>
	{
		/// <summary>
		/// Подпись итинерария. Приходит с параметров навигации
		/// </summary>
		private string _signature;

		/// <summary>
		/// Интерфейс для запроса правил перелета
		/// </summary>
		private readonly IFavoriteOfferDetailsManager _favoritesManager;

		public FavoriteItineraryFareRulesViewModel(IFavoriteOfferDetailsManager favoritesManager, FareRulesTranslator fareRulesTranslator) : base(fareRulesTranslator)
		{
			_favoritesManager = favoritesManager;
		}

		/// <summary>
		/// Отдает тип экрана для обработки ошибок 
		/// </summary>
		protected override OfferType ErrorsFactoryOfferType => OfferType.SearchResults;

		/// <summary>
		/// Запрашивает правила перелета для заданного маршрута
		/// </summary>
		/// <returns>
		/// Ответ, полученный с сервера в виде правил перелета
		/// </returns>
		protected override Task<AirItineraryFareRulesNativeApiResponse> GetFareRulesResponse() =>
			_favoritesManager.GetFareRules(_signature, RequestPriority.UserInitiated);

		/// <summary>
		/// Выполняет извлечение класса навигации, переданного при открытии вью-модели в
		/// навигационные параметры вью-модели
		/// </summary>
		protected override void ExtractNavigationParameter()
		{
			// Both a missing parameter and an empty signature fail here, since the fare-rules
			// request cannot be made without a signature.
			if (NavigationParameter == null || string.IsNullOrEmpty(NavigationParameter.ItinerarySignature))
			{
				throw new DormevelException("Couldn't retrieve signature from navigation parameters");
			}

			// Stored once at extraction; GetFareRulesResponse depends on this running first,
			// otherwise it passes a null signature.
			_signature = NavigationParameter.ItinerarySignature;
		}
	}
}
