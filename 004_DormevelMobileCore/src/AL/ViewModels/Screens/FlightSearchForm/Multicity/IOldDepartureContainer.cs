/*
 * Lets a form item store its previous departure value as a readable and writable OldValueModel.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity
{
    public interface IOldDepartureContainer
    {
        OldValueModel OldDeprature { get; set; }
    }
}
