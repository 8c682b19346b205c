/*
 * Declares calls that publish user properties to analytics; the trip-count methods take no
 * argument, so implementers must get those counts themselves.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;

namespace Dormevel.Mobile.Core.BL.Auth.Contracts
{
	/// <summary>
	/// Publishes the user's analytics properties.
	/// </summary>
	public interface IAnalyticsUserPropertiesManager
	{
		/// <summary>
		/// Onboarding status and sign-in method are read from the passed authentication manager,
		/// not supplied as values.
		/// </summary>
		void PublishOnboardingStatus(IAuthenticationManager authManager);
		void PublishSignInMethod(IAuthenticationManager authManager);
		void PublishRefferalSourceFromUrlParams(Dictionary<string, string> urlParams);
		void PublishMySearchesCount(int count);
		void PublishUpcomingTripsCount();
		void PublishTotalTripsCount();
		void PublishTrackedSearchesCount(int count);
		void PublishFeedItemsCount(int count);
		void PublishSearchResultsABTestingMode(SearchResultsType searchResultsType);
	}
}
