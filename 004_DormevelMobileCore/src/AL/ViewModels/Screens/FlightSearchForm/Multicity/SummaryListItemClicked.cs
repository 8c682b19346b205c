/*
 * Event message telling subscribers which field of which summary item was tapped. Both fields are
 * readonly and are set once in the constructor.
 */
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity
{
    public sealed class SummaryListItemClicked : EventMessage
    {
        public readonly FieldClickedType FieldClicked;
        public readonly FlightSearchItemViewModel ItemViewModel;

        public SummaryListItemClicked(FieldClickedType fieldClicked, FlightSearchItemViewModel itemViewModel)
        {
            FieldClicked = fieldClicked;
            ItemViewModel = itemViewModel;
        }
    }
}
