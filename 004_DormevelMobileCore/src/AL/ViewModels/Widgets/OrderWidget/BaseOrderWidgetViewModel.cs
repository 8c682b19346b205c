/*
 * Adds a PlaceCover byte array to the widget base, shared by the order widgets derived from it.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.Common;

namespace Dormevel.Mobile.Core.AL.ViewModels.Widgets.OrderWidget
{
    public abstract class BaseOrderWidgetViewModel : WidgetViewModelBase
    {
        public byte[] PlaceCover { get; set; }
    }
}
