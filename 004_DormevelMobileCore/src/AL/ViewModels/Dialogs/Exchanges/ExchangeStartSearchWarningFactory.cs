/*
 * Shared builder for start-search warnings. It stores the creation params, creates the alert
 * through GetModel, copies the state and dates, then asks the subclass for its options. Each
 * option's action publishes an ExchangeStartSearchWarningOptionSelected that carries the alert,
 * the option index and a cancel flag.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges
{
    internal abstract class ExchangeStartSearchWarningFactory : ExchangeWarningFactory<ExchangeStartSearchWarningCreationParams>
    {
        protected abstract List<DialogOption> GetWarningOptions(ExchangeStartSearchWarningAlertViewModel viewModel);

        public override BaseDialogViewModel GetDialogViewModel(ExchangeStartSearchWarningCreationParams creationParams)
        {
            // Must be set before GetModel, because subclass Header and Description getters read
            // CreationParams while the model is built.
            CreationParams = creationParams;

            var viewModel = GetModel<ExchangeStartSearchWarningAlertViewModel>();

            viewModel.WarningStateFlag = creationParams.WarningStateFlag;
            viewModel.NewTravelCompleteBy = creationParams.NewTravelCompleteBy;
            viewModel.Options = GetWarningOptions(viewModel);
            return viewModel;
        }

        protected DialogOption CreateNegativeOption(ExchangeStartSearchWarningAlertViewModel viewModel, string title)
        {
            return CreateOption(viewModel, title, DialogOptionKind.Negative,
                ExchangeWarningFactoryHub.NegativeOptionIndex);
        }

        protected DialogOption CreatePositiveOption(ExchangeStartSearchWarningAlertViewModel viewModel, string title)
        {
            return CreateOption(viewModel, title, DialogOptionKind.Positive,
                ExchangeWarningFactoryHub.PositiveOptionIndex);
        }

        private DialogOption CreateOption(ExchangeStartSearchWarningAlertViewModel viewModel, string title,
            DialogOptionKind kind,
            int index)
        {
            return new DialogOption
            {
                Kind = kind,
                OptionAction = () =>
                {
                    // Runs only when the option is chosen; CancelNextWarnings is true for the
                    // negative index 0 only, so positive index 1 leaves it false.
                    EventHub.Publish(new ExchangeStartSearchWarningOptionSelected(viewModel)
                    {
                        OptionIndex = index,
                        CancelNextWarnings = index == ExchangeWarningFactoryHub.NegativeOptionIndex
                    });
                },
                Title = title
            };
        }
    }
}
