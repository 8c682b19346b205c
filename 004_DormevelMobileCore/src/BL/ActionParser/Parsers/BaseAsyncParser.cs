/*
 * Asynchronous parse pipeline: a subclass turns raw input into a content model, AttributesHelper
 * picks the action for that model, and the action is awaited. A null model or no matching action
 * ends parsing without error.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.ActionParser.Attributes;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.ActionParser.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.BL.ActionParser.Parsers
{
    public abstract class BaseAsyncParser {
        protected readonly ILogger Logger;
        
        protected abstract string Caller { get; }

        protected abstract Task<BaseContentModel> GetContentModel(object raw);
        
        public BaseAsyncParser(ILogger logger) {
            Logger = logger;
        }

        public virtual async Task Parse(object raw)
        {
            // Awaiting the model lets subclasses finish async work, such as signing a user in,
            // before the action is chosen.
            var contentModel = await GetContentModel(raw);
            if (contentModel == null)
            {
                return;
            }
            
            var action = AttributesHelper.GetAction(contentModel);
            if (action != null)
            {
                await action.PushAction();
            }
        }
    }
}
