/*
 * Fills in the view model type of navigation points according to the user's onboarding status
 * before they are shown. Resolve(BaseNavigationPoint) dispatches on the point's class. Main tabs
 * get a fixed type per tab, with My Trips chosen per status by PerAuthTypesResolver. Menus swap
 * their type for one named by a status-specific attribute on that type. Main screens always get
 * MainViewModel. Nested tabs, single screens and dialogs pass through unchanged. Each Resolve
 * overload returns the same instance it was given, changed in place where needed.
 */
using System;
using System.Reflection;

using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;

using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;

using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Auth.Contracts;

using FeedVM = Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.Feed.FeedViewModel;
using MyTripsVM = Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreenViewModel;
using FavoritesTabVM = Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.FavoritesTabViewModel;
using SearchTabVM = Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.SearchTabViewModel;

using TripsWithoutEmailVM = Dormevel.Mobile.Core.AL.ViewModels.Screens.Subscriber.TripsWithoutEmailViewModel;
using TripsWithEmailVM = Dormevel.Mobile.Core.AL.ViewModels.Screens.SubscriberWithEmail.TripsWithEmailViewModel;
using TripsWithFullProfileVM = Dormevel.Mobile.Core.AL.ViewModels.Screens.SubscriberWithFullProfile.TripsWithFullProfileEmailViewModel;
using TripsWeakSignInVM = Dormevel.Mobile.Core.AL.ViewModels.Screens.SignInLessPrompt.TripsSignInLessPromptViewModel;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Resolvers
{
    public class AccessPointResolver : IPointResolver
    {
        #region Access status variable

        private IAuthenticationManager _authManager;
        /// <summary>
        /// Resolved from the container on first use and then kept, so the manager is looked up
        /// lazily rather than at construction.
        /// </summary>
        private IAuthenticationManager AuthManager => _authManager ?? (_authManager = App.IoCContainer.Resolve<IAuthenticationManager>());

        #endregion

        public BaseNavigationPoint Resolve(BaseNavigationPoint navPoint)
        {
            // A null point matches no case and is returned as null; points of unmatched types are
            // returned as given.
            switch (navPoint)
            {
                case MainTab mainTab: navPoint = Resolve(mainTab); break;
                case NestedTab nestedTab: navPoint = Resolve(nestedTab); break;
                case Menu menu: navPoint = Resolve(menu); break;
                case MainScreen mainScreen: navPoint = Resolve(mainScreen); break;
            }

            return navPoint;
        }

        public BaseNavigationPoint Resolve(MainTab mainTab)
        {
            var main = mainTab.NavigationTab;

            // Tabs not listed here keep whatever ViewModelType they already had.
            switch (main)
            {
                case MainNavigationTab.Alerts:
                    mainTab.ViewModelType = typeof(FeedVM);
                    break;

                case MainNavigationTab.Search:
                    mainTab.ViewModelType = typeof(SearchTabVM);
                    break;

                case MainNavigationTab.Favorites:
                    mainTab.ViewModelType = typeof(FavoritesTabVM);
                    break;

                case MainNavigationTab.MyTrips:
                    // Example: with status SubscriberWithEmail this yields TripsWithEmailVM; with
                    // SignedIn, which has no dedicated slot, it yields MyTripsVM.
                    mainTab.ViewModelType = new ResolverUtils.PerAuthTypesResolver(AuthManager.OnboardingStatus)
                    {
                        SigninLessViewModel = typeof(TripsWeakSignInVM),
                        OnboardingWithoutEmail = typeof(TripsWithoutEmailVM),
                        OnboardingEmail = typeof(TripsWithEmailVM),
                        OnboardingFullProfile = typeof(TripsWithFullProfileVM),
                        DefaultViewModel = typeof(MyTripsVM)
                    }.GetViewModel();

                    break;
            }

            return mainTab;
        }

        public BaseNavigationPoint Resolve(NestedTab nestedTab)
        {
            return nestedTab;
        }

        public BaseNavigationPoint Resolve(Menu menu)
        {
            // The menu must already carry a ViewModelType, because the attributes are read from
            // that type.
            menu.SetViewModelsViaMarker(AuthManager.OnboardingStatus);

            return menu;
        }

        public BaseNavigationPoint Resolve(MainScreen mainScreen)
        {
            // Applies regardless of onboarding status and overwrites any type the caller set.
            mainScreen.SetViewModel<Screens.MainViewModel>();

            return mainScreen;
        }
    }

    /// <summary>
    /// Attribute placed on a view model class to name the type to use in its place; the subclasses
    /// below select which onboarding status it applies to.
    /// </summary>
    public class ViewModelTypeAttribute : Attribute
    {
        public Type ViewModelType { get; }

        public ViewModelTypeAttribute(Type viewModel)
        {
            this.ViewModelType = viewModel;
        }
    }

    public class SignInLessViewModelTypeAttribute : ViewModelTypeAttribute
    {
        public SignInLessViewModelTypeAttribute(Type viewModel) : base(viewModel)
        {
        }
    }

    public class SubscriberWithEmailViewModelTypeAttribute : ViewModelTypeAttribute
    {
        public SubscriberWithEmailViewModelTypeAttribute(Type viewModel) : base(viewModel)
        {
        }
    }

    public class SubscriberWithFullProfileEmailViewModelTypeAttribute : ViewModelTypeAttribute
    {
        public SubscriberWithFullProfileEmailViewModelTypeAttribute(Type viewModel) : base(viewModel)
        {
        }
    }

    internal static class ResolverUtils
    {
        internal static void SetViewModel<T>(this BaseNavigationPoint navPoint) where T : Screens.BaseScreenViewModel
        {
            navPoint.ViewModelType = typeof(T);
        }

        /// <summary>
        /// Picks TAllowed when the marker is true, otherwise TDenied; both must derive from
        /// BaseScreenViewModel.
        /// </summary>
        internal static void SetViewModelsViaMarker<TAllowed, TDenied>(this BaseNavigationPoint navPoint, bool accessMarker)
            where TAllowed : Screens.BaseScreenViewModel
            where TDenied : Screens.BaseScreenViewModel
        {
            if (accessMarker)
            {
                navPoint.ViewModelType = typeof(TAllowed);
            }
            else
            {
                navPoint.ViewModelType = typeof(TDenied);
            }
        }

        /// <summary>
        /// SignedIn keeps the menu's type. SubscriberWithEmail and SubscriberFullProfile each read
        /// their own attribute. Every other status, including Subscriber and SignInLess, reads
        /// SignInLessViewModelTypeAttribute. If the attribute is absent, the type is left
        /// unchanged.
        /// </summary>
        internal static void SetViewModelsViaMarker(this Menu menu, Dormevel.Mobile.Core.BL.Auth.OnboardingStatus status)
        {
            if (status == OnboardingStatus.SignedIn)
            {
                return;
            }

            var menuTypeInfo = menu.ViewModelType.GetTypeInfo();
            ViewModelTypeAttribute viewModelTypeAttr = null;
            if (status == OnboardingStatus.SubscriberWithEmail)
            {
                // Passing false for inherit means only attributes declared directly on the menu's
                // view model class count, not those on its base classes.
                viewModelTypeAttr = menuTypeInfo.GetCustomAttribute<SubscriberWithEmailViewModelTypeAttribute>(false);
            }
            else if (status == OnboardingStatus.SubscriberFullProfile)
            {
                viewModelTypeAttr = menuTypeInfo.GetCustomAttribute<SubscriberWithFullProfileEmailViewModelTypeAttribute>(false);
            }
            else
            {
                viewModelTypeAttr = menuTypeInfo.GetCustomAttribute<SignInLessViewModelTypeAttribute>(false);
            }

            if (viewModelTypeAttr != null)
            {
                menu.ViewModelType = viewModelTypeAttr.ViewModelType;
            }
        }

        /// <summary>
        /// Maps an onboarding status to one of four optional view model types. It falls back to
        /// DefaultViewModel for an unset slot or for an unlisted status such as SignedIn.
        /// </summary>
        internal class PerAuthTypesResolver
        {
            private OnboardingStatus _status;

            internal Type SigninLessViewModel;
            internal Type OnboardingWithoutEmail;
            internal Type OnboardingEmail;
            internal Type OnboardingFullProfile;

            internal Type DefaultViewModel;

            public PerAuthTypesResolver(Mobile.Core.BL.Auth.OnboardingStatus status)
            {
                this._status = status;
            }

            internal Type GetViewModel()
            {
                // Example: status Subscriber with OnboardingWithoutEmail left null returns
                // DefaultViewModel; if DefaultViewModel is also null, the result is null.
                switch (this._status)
                {
                    case OnboardingStatus.SignInLess: return this.SigninLessViewModel ?? this.DefaultViewModel;
                    case OnboardingStatus.Subscriber: return this.OnboardingWithoutEmail ?? this.DefaultViewModel;
                    case OnboardingStatus.SubscriberWithEmail: return this.OnboardingEmail ?? this.DefaultViewModel;
                    case OnboardingStatus.SubscriberFullProfile: return this.OnboardingFullProfile ?? this.DefaultViewModel;
                    default: return this.DefaultViewModel;
                }
            }
        }
    }
}
