/*
 * A screen view model base for widgets that adds each widget's WidgetType.
 */
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Widgets.Common
{
    public abstract class WidgetViewModelBase:Screens.BaseScreenViewModel
    {
        public WidgetType Type { get; set; }
	}
}
