/*
 * Lets a form item store its previous origin value as a readable and writable OldValueModel.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity
{
    public interface IOldOriginContainer
    {
        OldValueModel OldFrom { get; set; }
    }
}
