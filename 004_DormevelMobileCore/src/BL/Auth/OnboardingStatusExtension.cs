/*
 * Predicates over onboarding status. Three subscriber states count as subscriber, and only
 * SignInLess counts as not initiated. ShowTutorial returns true for every status.
 */
namespace Dormevel.Mobile.Core.BL.Auth
{
	public static class OnboardingStatusExtension
	{
		public static bool IsSubscriber(this OnboardingStatus onboardingStatus)
		{
			switch (onboardingStatus)
			{
				case OnboardingStatus.SubscriberWithEmail:
				case OnboardingStatus.Subscriber:
				case OnboardingStatus.SubscriberFullProfile:
					return true;
				// Every status other than the three listed above is treated as not a subscriber.
				default:
					return false;
			}
		}

		public static bool ShowTutorial(this OnboardingStatus onboardingStatus)
		{
			return true;
		}

		public static bool IsNotInitiated(this OnboardingStatus onboardingStatus)
		{
			return onboardingStatus == OnboardingStatus.SignInLess;
		}
	}
}
