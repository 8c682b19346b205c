/*
 * Defines the navigation targets handed to the navigation service: a view model type plus optional
 * parameters, with the tab subclasses also recording which tab to show. Points built without a
 * type leave ViewModelType null for a resolver to fill in. Resolvers overwrite that public field
 * in place rather than creating new points.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints
{
    public abstract class BaseNavigationPoint
    {
        public Type ViewModelType;
        public Object NavigationParameters;

        public BaseNavigationPoint(Type viewModelType, Object navParameters = null)
        {
            this.ViewModelType = viewModelType;
            this.NavigationParameters = navParameters;
        }

        /// <summary>
        /// Leaves ViewModelType null, for cases where a resolver is expected to choose the view
        /// model.
        /// </summary>
        public BaseNavigationPoint(Object navParameters = null)
        {
            this.NavigationParameters = navParameters;
        }
    }


    public class MainScreen : BaseNavigationPoint
    {
        public MainScreen(Type viewModelType, Object navParameters = null) : base(viewModelType, navParameters)
        {

        }

        public MainScreen(Object navParameters = null) : base(navParameters)
        {

        }
    }

    public class MainTab : BaseNavigationPoint
    {
        public MainNavigationTab NavigationTab;

        public MainTab(MainNavigationTab navigationTab,
            Type viewModelType,
            Object navParameters = null) : base(viewModelType, navParameters)
        {
            this.NavigationTab = navigationTab;
        }

        public MainTab(MainNavigationTab navigationTab,
            Object navParameters = null) : base(navParameters)
        {
            this.NavigationTab = navigationTab;
        }

        /// <summary>
        /// Maps a zero-based index to a tab; an index with no matching enum member gives
        /// NotSpecified.
        /// </summary>
        public MainTab(int tabIndex, Object navParameters = null) : base(navParameters)
        {
            this.NavigationTab = tabIndex.GetMainTabByIndex();
        }
    }
    
    public class Menu : BaseNavigationPoint
    {
        public Menu(Type viewModelType, Object navParameters = null) : base(viewModelType, navParameters)
        {

        }

        public Menu(Object navParameters = null) : base(navParameters)
        {

        }
    }

    public class NestedTab : BaseNavigationPoint
    {
        public MainTab Main { get; private set; }
        public NestedNavigationTab Nested { get; private set; }

        public NestedTab(NestedNavigationTab navigationTab,
            Type viewModelType,
            Object navParameters = null) : base(viewModelType, navParameters)
        {
            this.ExtractMainAndNested(navigationTab);
        }

        public NestedTab(NestedNavigationTab navigationTab, Object navParameters = null) : base(navParameters)
        {
            this.ExtractMainAndNested(navigationTab);
        }

        /// <summary>
        /// Builds a MainTab for the tab named by the nested tab's MainTabAttribute (NotSpecified if
        /// it has none) and runs it through the container's IPointResolver, so Main carries a
        /// resolved view model type. The as-cast leaves Main null if the resolver returns a
        /// different point type.
        /// </summary>
        private void ExtractMainAndNested(NestedNavigationTab navigationTab)
        {
            this.Nested = navigationTab;

            var resolver = App.IoCContainer.Resolve<IPointResolver>();

            var tempMain = new MainTab(navigationTab.GetMainTabByNested());

            this.Main = resolver.Resolve(tempMain) as MainTab;
            this.Main = resolver.Resolve(this.Main) as MainTab;
        }
    }

    public class SingleScreen : BaseNavigationPoint
    {
        public SingleScreen(Type screenType, Object navParam = null) : base(screenType, navParam)
        {

        }

        /// <summary>
        /// Any arguments are stored as a single object array in NavigationParameters, and
        /// ViewModelType stays null; with no arguments, an empty array is stored.
        /// </summary>
        public SingleScreen(params object[] parameters) : base(parameters)
        {

        }
    }
}
