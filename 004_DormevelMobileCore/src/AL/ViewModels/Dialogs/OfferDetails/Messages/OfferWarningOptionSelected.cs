/*
 * Event message for a chosen option on an offer warning alert, holding the
 * WarningOfferAlertViewModel that showed it.
 */
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Messages
{
    public class OfferWarningOptionSelected : DialogOptionSelected
    { 
        public WarningOfferAlertViewModel ViewModel { get; }

        public OfferWarningOptionSelected(WarningOfferAlertViewModel viewModel)
        {
            ViewModel = viewModel;
        }
    }
}
