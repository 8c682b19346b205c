/*
 * Builds the warning dialogs shown before proceeding with an offer. SimpleWarningFactory
 * subclasses supply a header and description that fill a WarningOfferAlertViewModel, and every
 * simple warning gets the same Cancel and Continue buttons from BaseWarningFactory.
 * MultyWarningFactory instead builds a list of icon-and-text blocks, one per inner warning, under
 * a low-quality header, and adds no buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Blocks;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Messages;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.CommonAttributes;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs
{
	public abstract class BaseWarningFactory : DialogsFactory<WarningCreationParams>
	{
		/// <summary>
		/// Cancel is the negative option with index 0 and Continue the positive one with index 1;
		/// both publish OfferWarningOptionSelected carrying the view model, so listeners tell them
		/// apart by OptionIndex.
		/// </summary>
		protected List<DialogOption> GetWarningOptions(WarningOfferAlertViewModel viewModel)
		{
			var options = new List<DialogOption>();

			options.Add(new DialogOption
			{
				Kind = DialogOptionKind.Negative,
				OptionAction = () => EventHub.Publish(new OfferWarningOptionSelected(viewModel)
				{
					OptionIndex = 0
				}),
				Title = AppStrings.Cancel
			});

			options.Add(new DialogOption
			{
				Kind = DialogOptionKind.Positive,
				OptionAction = () => EventHub.Publish(new OfferWarningOptionSelected(viewModel)
				{
					OptionIndex = 1
				}),
				Title = AppStrings.Message_Continue
			});

			return options;
		}
	}

	public abstract class SimpleWarningFactory : BaseWarningFactory
	{
		protected WarningCreationParams _creationParams;

		protected abstract string Header { get; }

		protected abstract string Description { get; }

		public override BaseDialogViewModel GetDialogViewModel(WarningCreationParams creationParams)
		{
			// Stored before the view model is built because Description, for example the
			// short-stay text, reads these params.
			_creationParams = creationParams;
			var viewModel = new WarningOfferAlertViewModel
			{
				WarningType = creationParams.Warning.Group,
				HeaderTitle = Header,
				BodyDescription = Description
			};

			// Assigned after construction because the option actions capture this view model.
			viewModel.Options = GetWarningOptions(viewModel);
			return viewModel;
		}
	}

	public class AlternativeDatesWarningFactory : SimpleWarningFactory
	{
		protected override string Header => AppStrings.Offer_proceedWarning_AlternativeDates_title;

		protected override string Description =>
			string.Format(AppStrings.Offer_proceedWarning_AlternativeDates_description, Environment.NewLine);
	}

	public class ShortStayWarningFactory : SimpleWarningFactory
	{
		/// <summary>
		/// Takes the first inner warning's short-stay details; a null or empty InnerWarnings list,
		/// or any null link in the chain, gives null.
		/// </summary>
		private ShortStayWarningNativeApiModel _shortStayDTO
		{
			get
			{
				var details = _creationParams.Warning.InnerWarnings;
				if (details == null)
					return null;

				return details.FirstOrDefault()?.OfferDetails?.ShortStayWarning;
			}
		}

		private string _location => GetLocationId(_shortStayDTO?.Location);

		/// <summary>
		/// Null when there is no short-stay data; string.Format renders a null argument as empty
		/// text.
		/// </summary>
		private string _duration => _shortStayDTO?.Hours.GetShortStayDurationText();

		protected override string Header => AppStrings.Offer_proceedWarning_ShortStay_title;

		protected override string Description =>
			string.Format(AppStrings.Offer_proceedWarning_ShortStay_description, _location, _duration);

		/// <summary>
		/// Builds "metro name (id)" with MetroId preferred over LocationId; for example MetroName
		/// "Metro", no MetroId and LocationId "ABC" give "Metro (ABC)". A null model gives an empty
		/// string, and missing parts become empty, down to " ()".
		/// </summary>
		private string GetLocationId(GeoLocationNativeApiModel locationModel)
		{
			if (locationModel == null)
				return string.Empty;

			var metroName = locationModel.MetroName ?? string.Empty;
			var metroId = locationModel.MetroId ?? locationModel.LocationId ?? string.Empty;
			return string.Concat(metroName, " (", metroId, ")");
		}
	}

	public class BusWarningFactory : SimpleWarningFactory
	{
		/// <summary>
		/// Bus and train share one title and one description format; the transport name fills {0},
		/// lower-cased in the description, where {1} is a line break.
		/// </summary>
		protected override string Header =>
			string.Format(
				AppStrings.Offer_proceedWarning_TrainBus_title,
				AppStrings.Transport_type_Bus);

		protected override string Description =>
			string.Format(
				AppStrings.Offer_proceedWarning_TrainBus_description,
				AppStrings.Transport_type_Bus.ToLower(),
				Environment.NewLine);
	}

	public class TrainWarningFactory : SimpleWarningFactory
	{
		protected override string Header =>
			string.Format(
				AppStrings.Offer_proceedWarning_TrainBus_title,
				AppStrings.Transport_type_Train);

		protected override string Description =>
			string.Format(
				AppStrings.Offer_proceedWarning_TrainBus_description,
				AppStrings.Transport_type_Train.ToLower(),
				Environment.NewLine);
	}

	public class MismatchCabinsWarningFactory : SimpleWarningFactory
	{
		protected override string Header => AppStrings.Offer_proceedWarning_MixedCabin_title;

		protected override string Description =>
			string.Format(AppStrings.Offer_proceedWarning_MixedCabin_description, Environment.NewLine);
	}

	public class NonHomogenousCheckedBaggageWarningFactory : SimpleWarningFactory
	{
		protected override string Header => AppStrings.Offer_proceedWarning_NonHomogenousCheckedBaggage_title;

		protected override string Description =>
			string.Format(AppStrings.Offer_proceedWarning_NonHomogenousCheckedBaggage_description, Environment.NewLine);
	}

	public class MultyWarningFactory : BaseWarningFactory
	{
		protected WarningCreationParams _creationParams;

		/// <summary>
		/// The warning's group becomes the header icon and each inner warning becomes a block; no
		/// options are attached.
		/// </summary>
		public override BaseDialogViewModel GetDialogViewModel(WarningCreationParams creationParams)
		{
			_creationParams = creationParams;
			var warningDetails = creationParams.Warning;

			var viewModel = new MultyWarningOfferViewModel
			{
				IconType = warningDetails.Group,
				HeaderTitle = AppStrings.Offer_proceedWarning_LowQuality_title,
				Blocks = GetBlocks(warningDetails.InnerWarnings)
			};

			return viewModel;
		}

		private List<IDialogInfoBlock> GetBlocks(List<WarningDetails> details)
		{
			var blocks = new List<IDialogInfoBlock>();
			// The list starts with an empty text block ahead of the per-warning rows.
			blocks.Add(new TextBlock() { Text = "" });
			foreach (var detail in details)
			{
				// The icon file name comes from the ResourceFileNameAttribute on the Warning
				// value, read through the shared cache; a value without the attribute gives a null
				// icon name.
				var iconName = EnumAttributeCacher.Instance.Get<Warning, ResourceFileNameAttribute>(detail.Type)?.Name;
				blocks.Add(new IconTextBlock
				{
					IconName = iconName,
					Text = detail.Type.GetTitle()
				});
			}

			return blocks;
		}
	}
}
