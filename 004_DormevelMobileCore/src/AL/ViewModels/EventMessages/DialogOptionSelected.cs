/*
 * Event message for a dialog choice; OptionIndex stays -1 until set.
 */
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages
{
    public class DialogOptionSelected : EventMessage
    {
        public int OptionIndex { get; set; } = -1;
        public bool CancelNextWarnings { get; set; }
    }
}
