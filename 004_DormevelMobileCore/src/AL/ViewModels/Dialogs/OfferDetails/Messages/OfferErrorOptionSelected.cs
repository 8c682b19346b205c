/*
 * Event message raised for a chosen option on an offer error alert, carrying the alert model it
 * came from.
 */
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Messages
{
    public class OfferErrorOptionSelected : DialogOptionSelected
    { 
        public ErrorOfferAlertViewModel ViewModel { get; }

        public OfferErrorOptionSelected(ErrorOfferAlertViewModel viewModel)
        {
            ViewModel = viewModel;
        }
    }
}
