/*
 * Declares one parameterless Refresh call for an extra widget to implement.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts
{
    public interface IAdditionalWidget
    {
        void Refresh();
    }
}
