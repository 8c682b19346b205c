using AndroidX.Fragment.App;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Droid.AL.Navigation;

namespace Dormevel.Mobile.Droid.AL.Adapters
{
    /// <summary>
    /// Base of pagers whose pages host the root screen of a main tab; the root fragment of a tab
    /// comes from the navigation view resolver, the same way the presenter resolves tabs.
    /// </summary>
    public abstract class HostingPagerAdapter : FragmentStatePagerAdapter
    {
        private ViewResolver _viewResolver;

        private ViewResolver ViewResolver => _viewResolver ?? (_viewResolver = App.IoCContainer.Resolve<ViewResolver>());

        protected HostingPagerAdapter(FragmentManager fm) : base(fm, BehaviorResumeOnlyCurrentFragment)
        {
        }

        /// <summary>
        /// A new root fragment for the tab on every call; null for a tab the resolver does not know.
        /// The tab's view model type comes from the core's point resolver (the user's status), as for the navigation service.
        /// </summary>
        protected Fragment PageFragmentResolver(MainTab mainTab)
        {
            return ViewResolver.Resolve((MainTab)App.IoCContainer.Resolve<Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts.IPointResolver>().Resolve(mainTab));
        }
    }
}
