/*
 * Widget contract: a settable type, raw image bytes that can also be set, and a Refresh call.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Common;

namespace Dormevel.Mobile.Core.AL.ViewModels.Widgets.Common
{
    public interface IWidget
    {
        WidgetType Type { get; set; }

		byte[] Image { get; set; }
        void Refresh();
    }
}
