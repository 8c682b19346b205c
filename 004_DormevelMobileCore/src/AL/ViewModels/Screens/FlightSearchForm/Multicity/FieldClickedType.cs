/*
 * Identifies which multicity form field a click targeted, including the action that removes the
 * return date.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity
{
    public enum FieldClickedType
    {
        Origin,
        Destination,
        Deprature,
        Return,
        RemoveReturn
    }
}
