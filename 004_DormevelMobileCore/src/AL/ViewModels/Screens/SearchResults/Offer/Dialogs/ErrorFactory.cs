/*
 * Builds the error alert view models shown when proceeding with an offer fails.
 * ErrorFactory.GetDialogViewModel stores the creation params, creates an ErrorOfferAlertViewModel
 * from the subclass's header, description and positive-context flag, then lets FillOptions add the
 * buttons. Each subclass supplies its texts, and the favorites and favorites sold-out subclasses
 * also supply their own buttons; every button publishes OfferErrorOptionSelected with the view
 * model and its option index. Because each call overwrites the stored params, an instance serves
 * one dialog at a time.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Messages;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs
{
	public abstract class ErrorFactory : DialogsFactory<ErrorCreationParams>
	{
		/// <summary>
		/// Set at the start of each GetDialogViewModel call and read by subclass Description
		/// getters, such as the price-drop text.
		/// </summary>
		protected ErrorCreationParams _creationParams;

		protected abstract string Header { get; }

		protected abstract string Description { get; }

		/// <summary>
		/// Drives IsPositiveContext on the alert; true only in the price-drop and the same-price
		/// and lower-price alternative subclasses.
		/// </summary>
		protected virtual bool IsPositiveContext => false;

		public override BaseDialogViewModel GetDialogViewModel(ErrorCreationParams creationParams)
		{
			// Must come before the view model is built: Header and Description are read in the
			// initializer, and a Description may depend on these params.
			_creationParams = creationParams;

			var options = new List<DialogOption>();

			// ItitneraryState comes from creationParams.State, so an override set on the params
			// wins over the response's state.
			var viewModel = new ErrorOfferAlertViewModel
			{
				ItitneraryState = creationParams.State,
				HeaderTitle = Header,
				IsPositiveContext = IsPositiveContext,
				BodyDescription = Description,
				Options = options
			};

			// Runs after the view model exists so each button action can capture it; the list is
			// given to the view model before it is filled.
			FillOptions(viewModel, options);
			return viewModel;
		}

		/// <summary>
		/// Default buttons: a single OK button publishing option index 0.
		/// </summary>
		protected virtual void FillOptions(ErrorOfferAlertViewModel viewModel, List<DialogOption> dialogOptions)
		{
			dialogOptions.Add(new DialogOption
			{
				Title = AppStrings.Message_Ok.ToUpper(),
				OptionAction = () => EventHub.Publish(new OfferErrorOptionSelected(viewModel)
				{
					OptionIndex = 0
				})
			});
		}
	}

	public sealed class PriceRiseErrorFactory : ErrorFactory
	{
		protected override string Header => AppStrings.Offer_proceedError_PriceRaised_title;

		protected override string Description => AppStrings.Offer_proceedError_PriceRaised_description;
	}

	public sealed class FavoriteItineraryPriceRiseErrorFactory : ErrorFactory
	{
		protected override string Header => AppStrings.FavoriteItinerary_PriceChangeError_Title;

		protected override string Description => GetDescription();

		/// <summary>
		/// Replaces the OK button with one favorites-specific button, still at index 0.
		/// </summary>
		protected override void FillOptions(ErrorOfferAlertViewModel viewModel, List<DialogOption> dialogOptions)
		{
			dialogOptions.Add(new DialogOption
			{
				Title = AppStrings.FavoriteItinerary_PriceChangeError_Button,
				OptionAction = () => EventHub.Publish(new OfferErrorOptionSelected(viewModel)
				{
					OptionIndex = 0
				})
			});
		}

		private string GetDescription()
		{
			return AppStrings.FavoriteItinerary_PriceRiseError_Description;
		}
	}

	public sealed class PriceDropErrorFactory : ErrorFactory
	{
		protected override string Header => AppStrings.Offer_proceedError_PriceDrop_title;

		protected override string Description => GetDescription();

		protected override bool IsPositiveContext => true;

		public override BaseDialogViewModel GetDialogViewModel(ErrorCreationParams creationParams)
		{
			// Rejects missing params or a missing response up front; GetDescription needs the
			// response to show the fare difference.
			if (creationParams == null || creationParams.ProceedResultDTO == null)
				throw new ArgumentException();

			return base.GetDialogViewModel(creationParams);
		}

		private string GetDescription()
		{
			// A response of any other type, or one without FareDifference, gives an empty
			// description.
			var proceedResultDTO = (_creationParams?.ProceedResultDTO as AirItineraryProceedResponseBase);
			if (proceedResultDTO == null || proceedResultDTO.FareDifference == null)
				return string.Empty;

			var difference = proceedResultDTO.FareDifference.AmountValue;
			// A zero difference, or one sitting at decimal.MinValue or decimal.MaxValue, is
			// treated as having no usable amount and also gives an empty description.
			if (difference == decimal.Zero || difference == decimal.MinValue || difference == decimal.MaxValue)
				return string.Empty;

			// {0} gets a line break and {1} the absolute amount in the fare difference currency,
			// so a difference of -25 and one of 25 both show as 25.
			return string.Format(AppStrings.Offer_proceedError_PriceDrop_description, Environment.NewLine,
				Math.Abs(difference).ToMoneyString(proceedResultDTO.FareDifference.Currency));
		}
	}

	public sealed class FavoriteItineraryPriceDropErrorFactory : ErrorFactory
	{
		protected override string Header => AppStrings.FavoriteItinerary_PriceChangeError_Title;

		protected override string Description => GetDescription();

		protected override bool IsPositiveContext => true;

		protected override void FillOptions(ErrorOfferAlertViewModel viewModel, List<DialogOption> dialogOptions)
		{
			dialogOptions.Add(new DialogOption
			{
				Title = AppStrings.FavoriteItinerary_PriceChangeError_Button,
				OptionAction = () => EventHub.Publish(new OfferErrorOptionSelected(viewModel)
				{
					OptionIndex = 0
				})
			});
		}

		private string GetDescription()
		{
			return AppStrings.FavoriteItinerary_PriceDropError_Description;
		}
	}

	/// <summary>
	/// Same-price and lower-price alternatives are shown as positive; higher-price, sold-out,
	/// expired and fare-rule errors keep the default false.
	/// </summary>
	public sealed class SamePriceAltErrorFactory : ErrorFactory
	{
		protected override string Header => AppStrings.Offer_proceedError_SamePriceAlt_title;

		protected override string Description => AppStrings.Offer_proceedError_SamePriceAlt_description;

		protected override bool IsPositiveContext => true;
	}

	public sealed class LowerPriceAltErrorFactory : ErrorFactory
	{
		protected override string Header => AppStrings.Offer_proceedError_LowerAltItny_title;

		protected override string Description => AppStrings.Offer_proceedError_LowerAltItny_description;

		protected override bool IsPositiveContext => true;
	}

	public sealed class HigherPriceAltErrorFactory : ErrorFactory
	{
		protected override string Header => AppStrings.Offer_proceedError_ItnyNotAvailable_title;

		protected override string Description => AppStrings.Offer_proceedError_ItnyNotAvailable_description;
	}

	public sealed class ItinerarySoldOutErrorFactory : ErrorFactory
	{
		protected override string Header => AppStrings.Offer_proceedError_SoldOut_title;

		protected override string Description => AppStrings.Offer_proceedError_SoldOut_description;
	}

	public sealed class FavoriteItinerarySoldOutErrorFactory : ErrorFactory
	{
		protected override string Header => AppStrings.Offer_proceedError_SoldOut_title;

		/// <summary>
		/// {0} receives two line breaks, which puts a blank line inside the text.
		/// </summary>
		protected override string Description =>
			string.Format(AppStrings.FavoriteItinerary_SoldOut_description, Environment.NewLine + Environment.NewLine);

		/// <summary>
		/// Two buttons: index 0 is the no-thanks button and index 1 the new-search button;
		/// listeners tell them apart only by OptionIndex.
		/// </summary>
		protected override void FillOptions(ErrorOfferAlertViewModel viewModel, List<DialogOption> dialogOptions)
		{
			dialogOptions.Add(new DialogOption
			{
				Title = AppStrings.FavoriteItinerary_SoldOutError_NoThanks,
				OptionAction = () => EventHub.Publish(new OfferErrorOptionSelected(viewModel)
				{
					OptionIndex = 0
				})
			});

			dialogOptions.Add(new DialogOption
			{
				Title = AppStrings.FavoriteItinerary_SoldOutError_NewSearch,
				OptionAction = () => EventHub.Publish(new OfferErrorOptionSelected(viewModel)
				{
					OptionIndex = 1
				})
			});
		}
	}

	public sealed class ItineraryExpiredErrorFactory : ErrorFactory
	{
		protected override string Header => AppStrings.Offer_proceedError_Expired_title;

		protected override string Description => AppStrings.Offer_proceedError_Expired_description;
	}

	/// <summary>
	/// Uses the generic error title rather than an offer-specific one.
	/// </summary>
	public sealed class FareRulesUnavailableErrorFactory : ErrorFactory
	{
		protected override string Header => AppStrings.Message_Error;

		protected override string Description => AppStrings.Offer_FareRules_Unavailable_Description;
	}
}
