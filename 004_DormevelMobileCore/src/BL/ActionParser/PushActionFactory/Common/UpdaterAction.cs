/*
 * Base for push actions that refresh data through the update manager, resolved when the action is
 * built.
 */
using System.Text;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.Common
{
    public abstract class UpdaterAction : BasePushAction
    {
        private readonly IUpdateManager _updateManager;
        
        protected override string Caller { get; } = "UpdaterAction";
        
        protected UpdaterAction(PushContentModel pushPayloadModel) : base(pushPayloadModel)
        {
            _updateManager = App.IoCContainer.Resolve<IUpdateManager>();
        }

        protected async Task ForceUpdate(UpdateType updateType, params object[] updateParams)
        {
            // Runs at background priority and passes AppSettings.IsPushNotification along with the
            // caller's parameters.
            await _updateManager.ForceUpdate(updateType, RequestPriority.Background, true, AppSettings.IsPushNotification, updateParams);
        }

        private string GetParametersString(object[] updateParams)
        {
            // Formats parameters as a readable list; null or empty input gives an empty string.
            if (updateParams == null || updateParams.Length == 0)
            {
                return string.Empty;
            }
            
            var builder = new StringBuilder();
            for (int i = 0; i < updateParams.Length; i++)
            {
                builder.Append(string.Format("par{0} = {1}, ", i, updateParams[i]));
            }
            // Drops the trailing ", " left by the loop, so two values a and 5 give par0 = a, par1
            // = 5.
            builder.Length = builder.Length - 2;

            return builder.ToString();
        }
    }
}
