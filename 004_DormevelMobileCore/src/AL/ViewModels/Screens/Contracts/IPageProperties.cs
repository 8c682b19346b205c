/*
 * Exposes a read-only tab title string for a page.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts
{
    public interface IPageProperties
    {
        string TabTitleText { get; }
    }
}
