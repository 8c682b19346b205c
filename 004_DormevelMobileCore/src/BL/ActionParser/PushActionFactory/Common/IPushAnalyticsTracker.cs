/*
 * Extends the general analytics tracker with one push-specific call that receives the parsed push
 * content model.
 */
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.Utils;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.Common
{
    public interface IPushAnalyticsTracker : IAnalyticsTracker
    {
        void TrackIfOpenedFromNotification(PushContentModel pushContent);
    }
}
