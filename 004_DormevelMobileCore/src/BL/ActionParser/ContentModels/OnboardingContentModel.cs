/*
 * Content produced by onboarding parsing: keeps the onboarding status and always reports
 * ContentType.Subscriber, whatever that status is.
 */
using Dormevel.Mobile.Core.BL.Auth;

namespace Dormevel.Mobile.Core.BL.ActionParser.ContentModels
{
    internal class OnboardingContentModel: BaseContentModel
    {
        internal readonly OnboardingStatus OnboardingStatus;

        public OnboardingContentModel(OnboardingStatus status)
        {
            OnboardingStatus = status;
            Type = ContentType.Subscriber;
        }
    }
}
