/*
 * Parses an onboarding link: reads its query parameters, signs the user in from the subscriber
 * hash and returns an onboarding content model to the base pipeline.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Analytics;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.BL.ActionParser.Parsers
{
    public class OnboardingParser : BaseAsyncParser
    {
        private readonly IAuthenticationManager _authManager;
        private AnalyticsUserPropertiesManager _analyticsUserProperties;
        
        private AnalyticsUserPropertiesManager UserPropertiesManager =>
            _analyticsUserProperties ?? (_analyticsUserProperties = App.IoCContainer.Resolve<AnalyticsUserPropertiesManager>());

        protected override string Caller => "OnboardingParser";
        
        public OnboardingParser(ILogger logger, IAuthenticationManager authenticationManager) : base(logger) {
            _authManager = authenticationManager;
        }

        protected override async Task<BaseContentModel> GetContentModel(object raw)
        {
            // Only strings are accepted; any other input, a URL without parameters, or a missing
            // or empty hash yields null and therefore no action.
            if (!(raw is string rawString))
            {
                return null;
            }

            var result = UrlUtils.GetUrlParameters(rawString);
            if (result == null)
            {
                return null;
            }
            
            if (!result.TryGetValue("hash", out var encodedId) || string.IsNullOrEmpty(encodedId))
            {
                return null;
            }

            // Sign-in is awaited first so the OnboardingStatus read below reflects the subscriber
            // just initialised; the referral source is then published from the same parameters.
            await _authManager.InitUserFromSubscriber(encodedId);
            UserPropertiesManager.PublishRefferalSourceFromUrlParams(result);

            return new OnboardingContentModel(_authManager.OnboardingStatus);
        }
    }
}
