/*
 * An item that reacts to a click through OnClick.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public interface IClickable
    {
        void OnClick();
    }
}
