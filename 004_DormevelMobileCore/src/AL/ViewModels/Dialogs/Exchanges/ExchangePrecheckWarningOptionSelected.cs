/*
 * Event message that names the precheck warning alert whose option was chosen; the option index
 * and cancel flag come from the base message type.
 */
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges
{
    public class ExchangePrecheckWarningOptionSelected : DialogOptionSelected
    {
        public ExchangePrecheckWarningAlertViewModel ViewModel { get; }

        public ExchangePrecheckWarningOptionSelected(ExchangePrecheckWarningAlertViewModel viewModel)
        {
            ViewModel = viewModel;
        }
    }
}
