/*
 * Maps navigation points from the shared view-model layer to Android presentations. Main tabs and
 * single screens become new fragment instances, main screens and a few single screens become
 * activity types, menus become menu resource ids, and dialog points become dialog fragments built
 * around the point's existing view model instance. Most lookups compare the view model's simple
 * class name against string cases. GetPresentationType tells the caller whether a single screen
 * goes through ResolveFragment or ResolveActivityType. Main screens instead find their activity by
 * scanning this assembly for BaseActivity types that carry a matching ViewModelTypeAttribute, and
 * each hit is remembered in a dictionary.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Resolvers;
using Dormevel.Mobile.Droid.AL.Dialogs;
using Dormevel.Mobile.Droid.AL.Screens;

namespace Dormevel.Mobile.Droid.AL.Navigation
{
    internal class ViewResolver
    {
        /// <summary>
        /// Built on first use in GetActivityType. GetTypes runs once, but the Where is deferred, so
        /// the BaseActivity filter runs again every time this sequence is enumerated.
        /// </summary>
        IEnumerable< Type > _activitiesCache;

        /// <summary>
        /// Returns a new fragment on every call. Both a null tab and a NavigationTab value outside
        /// the four cases return null.
        /// </summary>
        public Fragment Resolve( MainTab mainTab )
        {
            Fragment result = null;

            if( mainTab == null )
                return result;

            switch( mainTab.NavigationTab )
            {
                case Core.AL.ViewModels.ScreenNavigation.Tabs.MainNavigationTab.Alerts:
                    result = MainFeedTabResolver( mainTab );
                    break;
                
                case Core.AL.ViewModels.ScreenNavigation.Tabs.MainNavigationTab.MyTrips:
                    result = MainTripTabResolver( mainTab );
                    break;

                case Core.AL.ViewModels.ScreenNavigation.Tabs.MainNavigationTab.Search:
                    result = MainSearchTabResolver( mainTab );
                    break;
                
                case Core.AL.ViewModels.ScreenNavigation.Tabs.MainNavigationTab.Favorites:
                    result = MainFavoritesTabResolver( mainTab );
                    break;
            }

            return result;
        }

        public Fragment Resolve( NestedTab nestedTab )
        {
            Fragment result = null;

            if( nestedTab == null )
                return result;
            
            return result;
        }

        /// <summary>
        /// The weak social screen is redirected to the weak sign-in view model before lookup, so
        /// both share one activity. The result is null when no activity declares the view model.
        /// </summary>
        public Type Resolve(MainScreen mainScreen)
        {
            var viewModelType = mainScreen.ViewModelType;
            if (viewModelType == typeof(Core.AL.ViewModels.Screens.Auth.WeakSocialScreenViewModel)) viewModelType = typeof(Core.AL.ViewModels.Screens.Auth.WeakSignInScreenViewModel);

            return GetActivityType(viewModelType);
        }
        
        /// <summary>
        /// Compares by exact Type equality, so a subclass of one of these view models does not
        /// match; the result is 0 when none of the four types match.
        /// </summary>
        public int Resolve( Core.AL.ViewModels.ScreenNavigation.NavigationPoints.Menu menu )
        {
            var navigationPointMenu = 0;

            if (menu.ViewModelType == typeof( Core.AL.ViewModels.Menus.MainMenuViewModel ))
                navigationPointMenu = Resource.Menu.main_more_menu;
            else if ( menu.ViewModelType == typeof( Core.AL.ViewModels.Menus.MainMenuSignInLessViewModel ))
                navigationPointMenu = Resource.Menu.main_more_menu_sign_in_less;
            else if (
                menu.ViewModelType ==
                typeof(Core.AL.ViewModels.Menus.SubscriberWithEmail.MainMenuSubscriberWithEmailViewModel) )
                navigationPointMenu = Resource.Menu.main_more_menu_with_email;
            else if (
                menu.ViewModelType ==
                    typeof(Core.AL.ViewModels.Menus.SubscriberWithFullProfileEmail.
                        MainMenuSubscriberWithFullProfileEmailViewModel) )
                navigationPointMenu = Resource.Menu.main_more_menu_full_profile_email;
            
            return navigationPointMenu;
        }
        
        /// <summary>
        /// The switch uses Type.Name, which is the simple name without namespace, so any class with
        /// a matching name selects the fragment. Each case string must equal its view model's class
        /// name character for character; a renamed view model silently falls through to null. A
        /// null point or a null ViewModelType becomes the empty string, matches no case and returns
        /// null. WeakSocialScreenViewModel and WeakSignInScreenViewModel both produce
        /// WeakSignInFragment, in line with the redirect in Resolve(MainScreen).
        /// </summary>
        public Fragment ResolveFragment( SingleScreen singleScreen )
        {
            switch( singleScreen?.ViewModelType?.Name ?? string.Empty )
            {
                case "SearchResultsLoadingViewModel":
                    return Fragments.SearchResults.SearchResultsLoadingFragment.NewInstance();
                case "PerLegRtSearchResutsViewModel":
                    return Fragments.SearchResults.ResultsList.PerLeg.SearchResultsRtPerLegFragment.NewInstance();
                case "PerLegMcSearchResutsViewModel":
                    return Fragments.SearchResults.ResultsList.PerLeg.SearchResultsMcPerLegFragment.NewInstance();
                case "PackageSearchResultsViewModel":
                    return Fragments.SearchResults.ResultsList.Package.SearchResultsPackageFragment.NewInstance();
                case "PackageExchangeResultsViewModel":
                    return Fragments.SearchResults.ResultsList.Package.ExchangeResultsPackageFragment.NewInstance();
                case "PerLegRtExchangeResutsViewModel":
                    return Fragments.SearchResults.ResultsList.PerLeg.ExchangeResultsRtPerLegFragment.NewInstance();
                case "PerLegMcExchangeResutsViewModel":
                    return Fragments.SearchResults.ResultsList.PerLeg.ExchangeResultsMcPerLegFragment.NewInstance();
                case "OfferDetailsForPackageViewModel":
                    return Fragments.SearchResults.OfferDetails.OfferDetailsForPackageFragment.NewInstance();
                case "OfferDetailsForPerLegViewModel":
                    return Fragments.SearchResults.OfferDetails.OfferDetailsForPerLegFragment.NewInstance();
                case "LegDetailsScreenViewModel":
                    return Fragments.SearchResults.OfferDetails.LegDetailsFragment.NewInstance();
                case "FareRulesViewModel":
                    return Fragments.SearchResults.OfferDetails.FareRules.FareRulesFragment.NewInstance();
                case "LocationsInputViewModel":
                    return Fragments.SearchWizard.LocationInputFragment.NewInstance();
                case "TripDatesInputViewModel":
                    return Fragments.SearchWizard.TripDatesInputFragment.NewInstance();
                case "PassengersCabinSelectionViewModel":
                    return Fragments.SearchWizard.PassengersCabinSelectionFragment.NewInstance();
                case "AuthScreenViewModel":
                    return Fragments.Auth.AuthFragment.NewInstance();
                case "AuthLinkScreenViewModel":
                    return Fragments.Auth.AuthLinkFragment.NewInstance();
                case "SignInScreenViewModel":
                    return Fragments.Auth.SignInFragment.NewInstance();
                case "SignUpScreenViewModel":
                    return Fragments.Auth.SignUpFragment.NewInstance();
                case "WeakSignInScreenViewModel":
                    return Fragments.Auth.WeakSignInFragment.NewInstance();
                case "WeakSocialScreenViewModel":
                    return Fragments.Auth.WeakSignInFragment.NewInstance();
                case "RestorePasswordEmailScreenViewModel":
                    return Fragments.Auth.RestorePassword.RestorePasswordEmailFragment.NewInstance();
                case "RestorePasswordPinScreenViewModel":
                    return Fragments.Auth.RestorePassword.RestorePasswordPinFragment.NewInstance();
                case "RestorePasswordSetPasswordScreenViewModel":
                    return Fragments.Auth.RestorePassword.RestorePasswordSetPasswordFragment.NewInstance();
                case "SupportScreenViewModel":
                    return Fragments.SupportFragment.NewInstance();
                case "OnboardingTutorialContainerViewModel":
                    return Fragments.OnboardingTutorial.OnboardingTutorialFragment.NewInstance();
                case "StandardBaggageRulesViewModel":
                    return Fragments.SearchResults.OfferDetails.BaggageRules.BaggageRulesFragment.NewInstance();
                case "SimilarFlightsViewModel":
                    return Fragments.SearchResults.SimilarFlights.SimilarFlightsFragment.NewInstance();
                case "AlternativeDatesViewModel":
                    return Fragments.SearchResults.AlternativeDates.AlternativeDatesFragment.NewInstance();
                case "BaggageOptionsScreenViewModel":
                    return Fragments.SearchResults.SimilarFlights.BaggageOptionsFragment.NewInstance();
                case "DiagnosticViewModel":
                    return Fragments.Diagnostic.DiagnosticFragment.NewInstance();
                case "FiltersListViewModel":
                    return Fragments.SearchResults.Filters.FiltersList.FiltersListFragment.NewInstance();
                case "AirportsFilterScreenViewModel":
                    return Fragments.SearchResults.Filters.Airports.AirportsFilterFragment.NewInstance();
                case "ConnectionsFilterScreenViewModel":
                    return Fragments.SearchResults.Filters.Connections.ConnectionsFilterFragment.NewInstance();
                case "AirlinesFilterScreenViewModel":
                    return Fragments.SearchResults.Filters.Airlines.AirlinesFilterFragment.NewInstance();
                case "StopsFilterScreenViewModel":
                    return Fragments.SearchResults.Filters.Stops.StopsFilterFragment.NewInstance();
                case "TimesFilterScreenViewModel":
                    return Fragments.SearchResults.Filters.Times.TimesFilterFragment.NewInstance();
                case "ComfortsAndValueFilterScreenViewModel":
                    return Fragments.SearchResults.Filters.ComfortsAndValue.ComfortsAndValueFilterFragment.NewInstance();
                case "SearchSummaryViewModel":
                    return Fragments.MultiCity.SearchSummaryFragment.NewInstance();
                case "ItineraryOfferDetailsViewModel":
                    return Fragments.SearchResults.ItineraryDetails.ItineraryOfferDetailsFragment.NewInstance();
                case "ItineraryLegDetailsViewModel":
                    return Fragments.SearchResults.ItineraryDetails.ItineraryLegDetailsFragment.NewInstance();
                case "ItineraryDisruptionViewModel":
                    return Fragments.ScheduleChangeRebooking.ItineraryDisruptionFragment.NewInstance();
                case "FlexibilityViewModel":
                    return Fragments.ScheduleChangeRebooking.FlexibilityFragment.NewInstance();
                case "OrderNoteListViewModel":
                    return Fragments.OrderNotes.OrderNoteListFragment.NewInstance();
                case "AddOrderNoteViewModel":
                    return Fragments.OrderNotes.AddOrderNoteFragment.NewInstance();
                case "OrderNoteScreenViewModel":
                    return Fragments.OrderNotes.OrderNoteScreenFragment.NewInstance();
                case "FavoriteItineraryFareRulesViewModel":
                    return Fragments.Favorites.FareRules.FavoriteItineraryFareRulesFragment.NewInstance();
                case "FavoriteItineraryDetailsViewModel":
                    return Fragments.Favorites.FavoriteItineraryDetailsFragment.NewInstance();
                case "ExchangeItineraryOfferDetailsViewModel":
                    return Fragments.SearchResults.ItineraryDetails.ExchangeItineraryOfferDetailsFragment.NewInstance();
                case "ExchangeItineraryLegDetailsViewModel":
                    return Fragments.SearchResults.ItineraryDetails.ExchangeItineraryLegDetailsFragment.NewInstance();
                case "ExchangeSimilarFlightsViewModel":
                    return Fragments.SearchResults.SimilarFlights.ExchangeSimilarFlightsFragment.NewInstance();
                case "ExchangeBaggageOptionsScreenViewModel":
                    return Fragments.SearchResults.SimilarFlights.ExchangeBaggageOptionsFragment.NewInstance();
                case "ReservationItineraryDetailsViewModel":
                    return Fragments.SearchResults.ItineraryDetails.ReservationItineraryDetailsFragment.NewInstance();
                case "ExchangeInfoScreen":
                    return Fragments.ExchangeInfoFragment.NewInstance();
                case "OrderFareRulesViewModel":
                    return Fragments.OrderFareRulesFragment.NewInstance();
            }

            return null;
        }

        /// <summary>
        /// Must stay in step with GetPresentationType. The four names here are exactly the ones it
        /// reports as Activity or ActivityCustom, so a screen added to one switch needs the
        /// matching entry in the other. Otherwise the caller is told to start an activity and gets
        /// null, or is told to use a fragment that ResolveFragment does not know.
        /// </summary>
        public Type ResolveActivityType( SingleScreen singleScreen )
        {
            switch( singleScreen?.ViewModelType?.Name ?? string.Empty )
            {
                case "SettingsScreenViewModel":
                    return typeof( Screens.SettingsActivity );
                case "OfflineViewModel":
                    return typeof( Screens.Offline.OfflineActivity );
                case "TripCancellationScreenViewModel":
                    return typeof( Screens.TripCancellationActivity );
                case "AppleSignInViewModel":
                    return typeof( Screens.AppleSignInActivity );
            }

            return null;
        }
        
        /// <summary>
        /// Anything not listed, including a null point or a null type, is treated as a fragment
        /// screen. TripCancellationScreenViewModel alone is set apart as ActivityCustom.
        /// </summary>
        public PresentationType GetPresentationType( SingleScreen singleScreen )
        {
            switch( singleScreen?.ViewModelType?.Name ?? string.Empty )
            {
                case "SettingsScreenViewModel":
                case "OfflineViewModel":
                case "AppleSignInViewModel":
                    return PresentationType.Activity;
                
                case "TripCancellationScreenViewModel":
                    return PresentationType.ActivityCustom;
            }
            return PresentationType.Fragment;
        }

        /// <summary>
        /// Each dialog receives the navigation point's ViewModelInstance, so it binds to the view
        /// model that already exists instead of creating one. Unknown names or a null point return
        /// null.
        /// </summary>
        public BaseDialogFragment ResolveDialog( DialogNavigationPoint dialogPoint )
        {
            switch( dialogPoint?.ViewModelType?.Name ?? string.Empty )
            {
                case "WarningOfferAlertViewModel":
                    return BaseDialogFragment.NewInstance<Fragments.SearchResults.OfferDetails.Dialogs.OfferWarningFragment>( dialogPoint?.ViewModelInstance );

                case "ErrorOfferAlertViewModel":
                    return BaseDialogFragment.NewInstance<Fragments.SearchResults.OfferDetails.Dialogs.ErrorFragment>( dialogPoint?.ViewModelInstance );
                
                case "HighlightsInfoViewModel":
                    return BaseDialogFragment.NewInstance<Fragments.SearchResults.OfferDetails.Dialogs.HighlightsInfoFragment>( dialogPoint?.ViewModelInstance );

                case "PriceBreakdownViewModel":
                    return BaseDialogFragment.NewInstance<Fragments.SearchResults.OfferDetails.Dialogs.PriceBreakdownFragment>( dialogPoint?.ViewModelInstance );

                case "TripChangePenaltyAlertViewModel":
                    return BaseDialogFragment.NewInstance<Fragments.SearchResults.OfferDetails.Dialogs.TripChangePenaltyFragment>( dialogPoint?.ViewModelInstance );

                case "ExchangePrecheckWarningAlertViewModel":
                    return BaseDialogFragment.NewInstance<Fragments.SearchResults.OfferDetails.Dialogs.ExchangePrecheckWarningFragment>( dialogPoint?.ViewModelInstance );

                case "ExchangeStartSearchWarningAlertViewModel":
                    return BaseDialogFragment.NewInstance<Fragments.SearchResults.OfferDetails.Dialogs.ExchangeStartSearchWarningFragment>( dialogPoint?.ViewModelInstance );
            }

            return null;
        }

        #region private methods

        /// <summary>
        /// The tab argument is ignored; each call returns a new feed fragment. The search and
        /// favorites resolvers below follow the same pattern.
        /// </summary>
        private Fragment MainFeedTabResolver( MainTab mainTab )
        {
            return Fragments.MyFeed.MyFeedFragment.NewInstance();
        }

        private Fragment MainSearchTabResolver( MainTab mainTab )
        {
            return Fragments.SearchTab.SearchTabFragment.NewInstance();
        }
        
        private Fragment MainFavoritesTabResolver( MainTab mainTab )
        {
            return Fragments.Favorites.FavoritesTabFragment.NewInstance();
        }

        /// <summary>
        /// The first test reads mainTab.ViewModelType directly and the rest read vm, which holds
        /// the same value. Matching is by exact type, and any unmatched type, like
        /// TripsSignInLessPromptViewModel itself, gets MyTripsSignInLessFragment.
        /// </summary>
        private Fragment MainTripTabResolver( MainTab mainTab )
        {
            var vm = mainTab.ViewModelType;

            if      ( mainTab.ViewModelType == typeof( Core.AL.ViewModels.Screens.SignInLessPrompt.TripsSignInLessPromptViewModel ) )                 return Fragments.SignInLessPrompt.MyTripsSignInLessFragment.NewInstance();
            else if ( vm == typeof( Core.AL.ViewModels.Screens.Subscriber.TripsWithoutEmailViewModel ) )                                              return Fragments.SignInLessPrompt.TripsWithoutEmailFragment.NewInstance();
            else if ( vm == typeof( Core.AL.ViewModels.Screens.SubscriberWithEmail.TripsWithEmailViewModel ) )                                        return Fragments.SubscriberWithEmail.TripsWithEmailFragment.NewInstance();
            else if ( vm == typeof( Core.AL.ViewModels.Screens.SubscriberWithFullProfile.TripsWithFullProfileEmailViewModel ) )                       return Fragments.SubscriberWithFullProfile.TripsWithFullProfileEmailFragment.NewInstance();
            else if ( vm == typeof( Core.AL.ViewModels.Screens.MyTripsScreenViewModel ) )                                                             return Fragments.MyTripsFragment.NewInstance();

            return Fragments.SignInLessPrompt.MyTripsSignInLessFragment.NewInstance();
        }

        
        /// <summary>
        /// Maps a view model type to the activity type found for it. Only successful lookups are
        /// stored, so a view model with no activity is rescanned on every call.
        /// </summary>
        Dictionary< Type, Type> _activitiesFastCahce = new Dictionary< Type, Type >();

        /// <summary>
        /// A null viewModelType makes TryGetValue throw ArgumentNullException, because Dictionary
        /// keys cannot be null. That exception reaches Resolve(MainScreen) callers whose screen has
        /// no view model type.
        /// </summary>
        Type GetActivityType( Type viewModelType )
        {
            Type activity = null;

            // The assembly scan happens only once per ViewResolver instance, on the first lookup,
            // and later calls reuse the stored query.
            if( _activitiesCache == null )
                _activitiesCache = GetType().Assembly.GetTypes().Where(t => typeof(BaseActivity).IsAssignableFrom( t ) );

            if( _activitiesFastCahce.TryGetValue( viewModelType, out activity ) )
                return activity;
            
            foreach( var activityCachedInfo in _activitiesCache )
            {
                // The attribute is read with inherit set to false, so it must be declared on the
                // activity class itself; one declared on a base activity is not seen. Equality is
                // exact, and the first matching type in assembly order wins.
                if( activityCachedInfo.GetCustomAttribute( typeof( ViewModelTypeAttribute ), false ) is ViewModelTypeAttribute activityAttribute && activityAttribute.ViewModelType == viewModelType )
                {
                    // Add cannot hit a duplicate key here, because this point is reached only
                    // after TryGetValue has missed for the same key.
                    _activitiesFastCahce.Add( viewModelType, activityCachedInfo );
                    return activityCachedInfo;
                }
            }
            
            return null;
        }

        #endregion
    }
}
