/*
 * Event for a penalty alert choice; only OptionIndex, inherited from the base, distinguishes the
 * choices.
 */
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs
{
    public class TripChangePenaltyOptionSelected : DialogOptionSelected
    { }
}
