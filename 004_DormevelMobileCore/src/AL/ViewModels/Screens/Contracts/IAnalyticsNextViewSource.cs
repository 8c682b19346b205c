/*
 * Exposes a read-only screen source code string for analytics use.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts
{
    public interface IAnalyticsNextViewSource
    {
        string ScreenSourceCode { get; }
    }
}
