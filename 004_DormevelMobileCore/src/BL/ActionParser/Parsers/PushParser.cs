/*
 * Parses push payloads into PushContentModel instances, but only for users who are logged in or
 * are subscribers.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Auth.Contracts;

namespace Dormevel.Mobile.Core.BL.ActionParser.Parsers
{
    public class PushParser : BaseParser
    {
        protected override string Caller => "PushParser";

        public override void Parse(object raw)
        {
            var authManager = App.IoCContainer.Resolve<IAuthenticationManager>();
            // Either condition is enough to continue; only a user who is neither is logged and
            // ignored.
            if (!authManager.IsLoggedIn && !authManager.OnboardingStatus.IsSubscriber())
            {
                Logger.Info(Caller, "User is not logged in or not push-allowed subscriber either. Do nothing.");
                return;
            }
            
            base.Parse(raw);
        }
        
        protected override BaseContentModel GetContentModel(object raw)
        {
            // Input that is not a string dictionary yields null, which stops the base pipeline.
            if (!(raw is IDictionary<string, string> rawPayload))
            {
                return null;
            }

            return new PushContentModel(rawPayload);
        }
    }
}
