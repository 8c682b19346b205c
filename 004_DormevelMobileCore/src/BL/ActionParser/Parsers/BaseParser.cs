/*
 * Synchronous counterpart of BaseAsyncParser, with the logger resolved from the container instead
 * of passed to the constructor.
 */
using Dormevel.Mobile.Core.BL.ActionParser.Attributes;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.ActionParser.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.BL.ActionParser.Parsers {

    public abstract class BaseParser {
        
        protected readonly ILogger Logger;

        protected virtual string Caller { get; } = "BaseParser";

        protected abstract BaseContentModel GetContentModel(object raw);

        public BaseParser()
        {
            Logger = App.IoCContainer.Resolve<ILogger>();
        }
        
        public virtual void Parse(object raw) {
            var contentModel = GetContentModel(raw);
            if (contentModel == null)
            {
                return;
            }
            
            var action = AttributesHelper.GetAction(contentModel);
            if (action != null)
            {
                // PushAction is not awaited, so Parse returns once the action has started rather
                // than when it finishes.
                action.PushAction();
            }
        }
    }
}
