/*
 * Shows a connectivity indicator for a view model, or hides it.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Controls
{
    public interface IConnectivityIndicator
    {
        void Show(ConnectivityIndicatorViewModel viewModel);

        void Hide();
    }
}
