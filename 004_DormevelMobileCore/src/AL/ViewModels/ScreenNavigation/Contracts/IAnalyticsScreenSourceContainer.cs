
/*
 * Carries a settable screen source name for analytics.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts
{
    public interface IAnalyticsScreenSourceContainer
    {
        string AnalyticsScreenSource { get; set; }
    }
}
