/*
 * Event data that carries the new onboarding status, set at construction and read-only afterwards.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Auth.Models
{
	public class AuthStatusChangedEventArgs : EventArgs
	{
		public OnboardingStatus OnboardingStatus { get; }

		public AuthStatusChangedEventArgs(OnboardingStatus onboardingStatus)
		{
			this.OnboardingStatus = onboardingStatus;
		}
	}
}
