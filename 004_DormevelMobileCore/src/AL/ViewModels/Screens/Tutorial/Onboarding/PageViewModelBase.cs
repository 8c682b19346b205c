/*
 * Abstract base for onboarding tutorial pages. Each page supplies tip texts, button text and a
 * settable button action, and all of them report the tutorial screen source code for analytics.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial.Onboarding
{
    public abstract class PageViewModelBase : BaseScreenViewModel, IAnalyticsNextViewSource
    {
        public abstract string TipTextBold { get; }
        public abstract string TipTextRegular { get; }
        public abstract string ButtonText { get; }
        public abstract Action ButtonAction { get; set; }

        public string ScreenSourceCode => GlobalConstants.AnalyticsEvents.analytics_screen_source.tutorial.ToString();
    }
}
