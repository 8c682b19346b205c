/*
 * Concrete start-search warning factories. The passenger-upgrade pair shares the agent-assistance
 * header and the Cancel/Continue options, and differs only in description text. The waiver pair
 * builds its description from the fare owner and the new dates, and differs in header, format text
 * and options: Close alone when non-changeable, change dates plus Continue when changeable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges
{
    internal abstract class PaxUpgradeRequiredWarningFactory : ExchangeStartSearchWarningFactory
    {
        protected override string Header => AppStrings.ExchangeWarning_AgentAssistanceRequired_Header;

        /// <summary>
        /// Cancel is the negative index 0 and Continue the positive index 1, so only Cancel sets
        /// CancelNextWarnings.
        /// </summary>
        protected override List<DialogOption> GetWarningOptions(ExchangeStartSearchWarningAlertViewModel viewModel)
        {
            var options = new List<DialogOption>
            {
                CreateNegativeOption(viewModel, AppStrings.Cancel),
                CreatePositiveOption(viewModel, AppStrings.Message_Continue)
            };
            return options;
        }
    }

    internal sealed class InfantUpgradeRequiredWarningFactory : PaxUpgradeRequiredWarningFactory
    {
        protected override string Description => AppStrings.ExchangeStartSearchWarning_InfantUpgradeRequired_Description;
    }

    internal sealed class ChildUpgradeRequiredWarningFactory : PaxUpgradeRequiredWarningFactory
    {
        protected override string Description => AppStrings.ExchangeStartSearchWarning_ChildUpgradeRequired_Description;
    }

    internal abstract class WaiverDoesNotApplyWarningFactory : ExchangeStartSearchWarningFactory
    {
        /// <summary>
        /// Positions in NewTravelCompleteBy: outbound first, return second.
        /// </summary>
        private const int OutboundNewDatesIndex = 0;
        private const int ReturnNewDatesIndex = 1;

        /// <summary>
        /// Sealed so subclasses vary only DescriptionFormat; the text is rebuilt from
        /// CreationParams on each read.
        /// </summary>
        protected sealed override string Description => GetDescription();

        protected abstract string DescriptionFormat { get; }

        /// <summary>
        /// Format arguments are 0 fare owner, 1 formatted outbound date and 2 the return part.
        /// Without an outbound date the whole description is empty, even if a return date exists.
        /// </summary>
        private string GetDescription()
        {
            string fareOwner = CreationParams.PrimaryFareOwnerId;
            // ElementAtOrDefault returns default for a short array, so an empty array gives
            // DateTime.MinValue, which the check below treats as missing.
            DateTime outboundNewTravelCompleteBy =
                CreationParams.NewTravelCompleteBy.ElementAtOrDefault(OutboundNewDatesIndex);
            if (outboundNewTravelCompleteBy == default(DateTime))
            {
                return string.Empty;
            }

            return string.Format(DescriptionFormat, fareOwner,
                outboundNewTravelCompleteBy.FormattedDateFull(), GetDescriptionReturnPart());
        }

        /// <summary>
        /// Builds argument 2. With dates {outbound, return} it formats the return date into the
        /// return-part text; with only {outbound} it returns an empty string, so the description
        /// has no return clause.
        /// </summary>
        private string GetDescriptionReturnPart()
        {
            DateTime returnNewTravelCompleteBy =
                CreationParams.NewTravelCompleteBy.ElementAtOrDefault(ReturnNewDatesIndex);
            if (returnNewTravelCompleteBy == default(DateTime))
            {
                return string.Empty;
            }

            return string.Format(
                AppStrings.ExchangeStartSearchWarning_WaiverDoesNotApply_Description_ReturnPart,
                returnNewTravelCompleteBy.FormattedDateFull());
        }
    }

    internal sealed class NonChangeableWaiverDoesNotApplyWarningFactory : WaiverDoesNotApplyWarningFactory
    {
        protected override string Header => AppStrings.ExchangeStartSearchWarning_NonChangeableWaiverDoesNotApply_Title;
        protected override string DescriptionFormat =>
            AppStrings.ExchangeStartSearchWarning_NonChangeableWaiverDoesNotApply_Description;

        /// <summary>
        /// The single Close option is the negative index 0, so choosing it sets CancelNextWarnings.
        /// </summary>
        protected override List<DialogOption> GetWarningOptions(ExchangeStartSearchWarningAlertViewModel viewModel)
        {
            var options = new List<DialogOption>
            {
                CreateNegativeOption(viewModel, AppStrings.Close)
            };

            return options;
        }
    }

    internal sealed class ChangeableWaiverDoesNotApplyWarningFactory : WaiverDoesNotApplyWarningFactory
    {
        protected override string Header => AppStrings.ExchangeStartSearchWarning_ChangeableWaiverDoesNotApply_Title;
        protected override string DescriptionFormat =>
            AppStrings.ExchangeStartSearchWarning_ChangeableWaiverDoesNotApply_Description;

        /// <summary>
        /// Change dates takes the negative slot and sets CancelNextWarnings; Continue is positive
        /// and leaves it false.
        /// </summary>
        protected override List<DialogOption> GetWarningOptions(ExchangeStartSearchWarningAlertViewModel viewModel)
        {
            var options = new List<DialogOption>
            {
                CreateNegativeOption(viewModel, AppStrings.ExchangeStartSearchWarning_ChangeableWaiverDoesNotApply_ChangeDates),
                CreatePositiveOption(viewModel, AppStrings.Message_Continue)
            };
            return options;
        }
    }
}
