/*
 * Publishes analytics user properties, each as a string value under a fixed key, through a
 * publisher resolved from the IoC container in the constructor. Values come from the
 * authentication manager's onboarding and sign-in state, from UTM URL parameters, from
 * caller-supplied counts, and from the order repository. The repository is resolved lazily on
 * first use. The only state kept between calls is the last search-results mode published, so that
 * mode is sent only when it changes.
 */
using System.Collections.Generic;
using System.Linq;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;

namespace Dormevel.Mobile.Core.Utils.Analytics
{
    public sealed class AnalyticsUserPropertiesManager : IAnalyticsUserPropertiesManager
    {
        #region Fields
        private readonly IUserPropertiesPublisher _publisher;

        private IRepository<OrderEntity> _orderRepository;

        /// <summary>
        /// Resolved on first access and then cached, so constructing the manager does not touch the
        /// order repository registration.
        /// </summary>
        private IRepository<OrderEntity> OrderRepository => _orderRepository ?? (_orderRepository = App.IoCContainer.Resolve<IRepository<OrderEntity>>());

        /// <summary>
        /// Holds the int value of the last SearchResultsType published; -1 means none has been
        /// published by this instance.
        /// </summary>
        private int _shoppingTypeTracked = -1;
        #endregion

        #region Ctor
        public AnalyticsUserPropertiesManager()
        {
            _publisher = App.IoCContainer.Resolve<IUserPropertiesPublisher>();
        }
        #endregion

        #region Implementation
        public void PublishOnboardingStatus(IAuthenticationManager authManager)
        {
            // Starts as NotDeeplinked and stays so for any status not listed below, and for
            // subscriber statuses whose subscriber is not deep-linked. Only SignedIn maps without
            // the deep-link check. authManager must not be null, because its status is read
            // directly.
            string value = GlobalConstants.AnalyticsUserProperties.OnboardingStatuses.NotDeeplinked;

            switch (authManager.OnboardingStatus)
            {
                case OnboardingStatus.SignedIn:
                    value = GlobalConstants.AnalyticsUserProperties.OnboardingStatuses.SignedIn;
                    break;

                case OnboardingStatus.Subscriber:
                    if (IsDeepLinked(authManager))
                    {
                        value = GlobalConstants.AnalyticsUserProperties.OnboardingStatuses.DeeplinkedNoEmail;
                    }
                    break;

                case OnboardingStatus.SubscriberWithEmail:
                    if (IsDeepLinked(authManager))
                    {
                        value = GlobalConstants.AnalyticsUserProperties.OnboardingStatuses.DeeplinkedSubscriber;
                    }
                    break;

                case OnboardingStatus.SubscriberFullProfile:
                    if (IsDeepLinked(authManager))
                    {
                        value = GlobalConstants.AnalyticsUserProperties.OnboardingStatuses.DeeplinkedFullProfile;
                    }
                    break;
            }

            _publisher.PublishUserProperty(GlobalConstants.AnalyticsUserProperties.OnboardingStatus, value);
        }

        public void PublishRefferalSource(string sourceAlias)
        {
            _publisher.PublishUserProperty(GlobalConstants.AnalyticsUserProperties.RefferalSource, sourceAlias);
        }

        public void PublishRefferalSourceFromUrlParams(Dictionary<string, string> urlParams)
        {
            // A null parameter set or an unmatched campaign gives the alias name "unknown".
            string sourceAlias = UtmUtils.GetUtmSourceAlias(urlParams).ToString();
            PublishRefferalSource(sourceAlias);
        }

        public void PublishMySearchesCount(int count)
        {
            _publisher.PublishUserProperty(GlobalConstants.AnalyticsUserProperties.PastSearchesTotalCount,
                count.ToString());
        }

        public void PublishUpcomingTripsCount()
        {
            // Counted from the repository on every call, so the value reflects the orders stored
            // at that moment.
            var upcomingTripCount = OrderRepository.Where(OrderExtensions.IsOrderUpcomingByAir).Count();
            _publisher.PublishUserProperty(GlobalConstants.AnalyticsUserProperties.UpcomingTripsCount,
                upcomingTripCount.ToString());
        }

        public void PublishTotalTripsCount()
        {
            _publisher.PublishUserProperty(GlobalConstants.AnalyticsUserProperties.TotalTripsCount,
                OrderRepository.GetTotalCount().ToString());
        }

        public void PublishSignInMethod(IAuthenticationManager authManager)
        {
            // Not logged in publishes None, and a Custom auth type publishes Email. For social
            // sign-in, Facebook and both Google variants are mapped; any other network stays None.
            string value = GlobalConstants.AnalyticsUserProperties.SignInMethods.None;

            if (authManager.IsLoggedIn)
            {
                if (authManager.User.AuthType == AuthenticationMethodType.Custom)
                {
                    value = GlobalConstants.AnalyticsUserProperties.SignInMethods.Email;
                }
                else
                {
                    var network = authManager.User.SocialNetwork;
                    switch (network)
                    {
                        case AuthenticationSocialNetwork.Facebook:
                            value = GlobalConstants.AnalyticsUserProperties.SignInMethods.Facebook;
                            break;
                        case AuthenticationSocialNetwork.Google:
                        case AuthenticationSocialNetwork.GoogleV2:
                            value = GlobalConstants.AnalyticsUserProperties.SignInMethods.Google;
                            break;
                    }
                }
            }

            _publisher.PublishUserProperty(GlobalConstants.AnalyticsUserProperties.SignInMethod, value);
        }

        public void PublishTrackedSearchesCount(int count)
        {
            _publisher.PublishUserProperty(GlobalConstants.AnalyticsUserProperties.TrackedPastSearchesCount,
                count.ToString());
        }

        public void PublishFeedItemsCount(int count)
        {
            _publisher.PublishUserProperty(GlobalConstants.AnalyticsUserProperties.FeedItemsCount,
                count.ToString());
        }

        public void PublishSearchResultsABTestingMode(SearchResultsType searchResultsType)
        {
            int resultsType = (int)searchResultsType;

            // Publishes only when the mode differs from the last one sent, so calls with A, A, B
            // publish twice. The first call publishes unless the mode's int value is -1. Nothing
            // synchronizes this check with the update below it.
            if (_shoppingTypeTracked != resultsType)
            {
                _publisher.PublishUserProperty(
                    GlobalConstants.AnalyticsUserProperties.SearchResultsABTestingMode,
                    searchResultsType.GetAnalyticsResultsType());

                _shoppingTypeTracked = resultsType;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Null-safe on both the manager and its subscriber; either one being null counts as not
        /// deep-linked.
        /// </summary>
        private bool IsDeepLinked(IAuthenticationManager authManager)
        {
            var subscriber = authManager?.Subscriber;
            return subscriber?.IsDeepLinked == true;
        }

        #endregion
    }
}
