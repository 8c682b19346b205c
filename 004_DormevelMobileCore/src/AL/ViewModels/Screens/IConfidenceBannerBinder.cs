/*
 * Binds a waiver model to a confidence banner.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public interface IConfidenceBannerBinder
    {
        void Bind(BaseWaiverModel viewModel);
    }
}
