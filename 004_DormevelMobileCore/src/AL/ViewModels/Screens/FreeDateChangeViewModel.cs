/*
 * Waiver banner models for free date changes and for exchange search results. Fluent extensions
 * fill the free-date-change text either with fixed defaults or from a change penalty resolver.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Waiver;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
	public class FreeDateChangeViewModel : BaseWaiverModel
	{
		public bool DisclosureIndicatorVisible { get; set; }
	}

	public class ExchangeSearchResultWaiverModel : BaseWaiverModel
	{
		public ExchangeSearchResultWaiverModel()
		{
			Title = string.Empty;
			Description = AppStrings.ExchangeSR_Waiver;
			DescriptionBoldPart = AppStrings.ExchangeSR_Waiver_BoldPart;
		}
	}

	public static class FreeDateChangeExtension
	{
		public static T SetDefaults<T>(this T model) where T : FreeDateChangeViewModel
		{
			model.Title = AppStrings.Waiver_Title;
			model.Description = AppStrings.Waiver_FreeTripDatesChange;
			model.DescriptionBoldPart = AppStrings.Waiver_FreeTripDatesChange_BoldPart;
			return model;
		}

		/// <summary>
		/// A changeable trip gets the penalty text, built from the per-person change amount
		/// formatted with the change fees. Otherwise it gets the non-changeable text. The bold part
		/// is cleared, and the same model is returned so calls can be chained.
		/// </summary>
		public static T SetChangePenaltyText<T>(this T model, IOrderConfidenceChangePenaltyResolver penaltyResolver) where T : FreeDateChangeViewModel
		{
			model.Title = AppStrings.Waiver_Title;
			model.Description = penaltyResolver.IsChangeable()
				 ? string.Format(AppStrings.Waiver_BannerWithPenaltyText,
					 penaltyResolver.GetChangeAmountPerPerson().GetPenaltyMoneyString(penaltyResolver.GetChangeFees()))
				 : AppStrings.Waiver_BannerNonChangeableTrip;
			model.DescriptionBoldPart = string.Empty;
			return model;
		}
	}
}
