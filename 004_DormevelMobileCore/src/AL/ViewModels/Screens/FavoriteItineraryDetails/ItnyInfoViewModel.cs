using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails
{
	/// <summary>
	/// Краткая информация об сохранённом итинерарии (даты, кабина, пассажиры)
	/// </summary>
	public class ItnyInfoViewModel
	{
		/// <summary>
		/// Строка с информацией о датах итинерария, включая номер и описание типа билетов
		/// </summary>
		public string DatesText { get; internal set; }

		/// <summary>
		/// Строка с информацией о кабине итинерария
		/// </summary>
		public string CabinText { get; internal set; }

		/// <summary>
		/// Строка с информацией о числе пассажиров в итинерарии
		/// </summary>
		public string PassengersAmountText { get; internal set; }
	}
}
