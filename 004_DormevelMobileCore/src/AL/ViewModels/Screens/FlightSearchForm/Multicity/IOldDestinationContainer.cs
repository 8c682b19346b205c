/*
 * Lets a form item store its previous destination value as a readable and writable OldValueModel.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity
{
    public interface IOldDestinationContainer
    {
        OldValueModel OldTo { get; set; }
    }
}
