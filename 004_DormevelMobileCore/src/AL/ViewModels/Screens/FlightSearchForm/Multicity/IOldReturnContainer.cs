/*
 * Lets a form item store its previous return value as a readable and writable OldValueModel.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity
{
    public interface IOldReturnContainer
    {
        OldValueModel OldReturn { get; set; }
    }
}
