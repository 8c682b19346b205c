/*
 * Base for the precheck exchange warning factories: it builds an
 * ExchangePrecheckWarningAlertViewModel from creation params and leaves only the option list to
 * subclasses. Its helpers give each option an action that publishes
 * ExchangePrecheckWarningOptionSelected through EventHub with that option's index.
 */
using System.Collections.Generic;

using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs;

using Common = Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges
{
    internal abstract class ExchangeWarningFactory : ExchangeWarningFactory<ExchangePrecheckWarningCreationParams>
    {
        protected abstract List<DialogOption> GetWarningOptions(ExchangePrecheckWarningAlertViewModel viewModel);

        public override Common.BaseDialogViewModel GetDialogViewModel(ExchangePrecheckWarningCreationParams creationParams)
        {
            // The params are stored on the inherited property first. The state and sync outcome
            // are copied onto the model before GetWarningOptions runs, so subclasses can read them
            // from the model they receive.
            CreationParams = creationParams;

            var model = this.GetModel<ExchangePrecheckWarningAlertViewModel>();
            model.WarningStateFlag = creationParams.StateFlag;
            model.SynchronizationRequirement = creationParams.SynchronizationRequirementOutcome;
            model.Options = GetWarningOptions(model);
            return model;
        }

        protected DialogOption CreateNegativeOption(ExchangePrecheckWarningAlertViewModel viewModel, string title)
        {
            return CreateOption(viewModel, title, DialogOptionKind.Negative, index: ExchangeWarningFactoryHub.NegativeOptionIndex);
        }

        protected DialogOption CreatePositiveOption(ExchangePrecheckWarningAlertViewModel viewModel, string title)
        {
            return CreateOption(viewModel, title, DialogOptionKind.Positive, index: ExchangeWarningFactoryHub.PositiveOptionIndex);
        }

        private DialogOption CreateOption(ExchangePrecheckWarningAlertViewModel viewModel, string title, DialogOptionKind kind, int index)
        {
            var option = new DialogOption
            {
                Kind = kind,
                OptionAction = () => EventHub.Publish(new ExchangePrecheckWarningOptionSelected(viewModel) { OptionIndex = index, CancelNextWarnings = index == ExchangeWarningFactoryHub.NegativeOptionIndex }),
                Title = title,
            };
            return option;
        }
    }
}
