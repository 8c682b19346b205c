/*
 * Produces a new WidgetViewModelBase through one parameterless Create method. The concrete widget
 * is chosen by the implementation.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.Common;

namespace Dormevel.Mobile.Core.AL.ViewModels.Widgets.Factory
{
    public interface IWidgetFactory
    {
        WidgetViewModelBase Create();
    }
}
