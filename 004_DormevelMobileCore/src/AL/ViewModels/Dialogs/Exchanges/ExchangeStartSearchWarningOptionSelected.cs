/*
 * Event message raised by start-search warning options that names the alert they belong to; the
 * factory sets the option index and cancel flag when it publishes it.
 */
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges
{
    public class ExchangeStartSearchWarningOptionSelected : DialogOptionSelected
    {
        public ExchangeStartSearchWarningAlertViewModel ViewModel { get; }

        public ExchangeStartSearchWarningOptionSelected(ExchangeStartSearchWarningAlertViewModel viewModel)
        {
            ViewModel = viewModel;
        }
    }
}
