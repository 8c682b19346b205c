using Android.Content;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    /// <summary>
    /// Android side of the badge manager: the total badge count is shown on the launcher icon by
    /// the launcher badge broadcast, which launchers that draw icon counters listen to. A count of
    /// 0 removes the counter.
    /// </summary>
    public class BadgeManagerDroid : BadgeManager
    {
        private const string BadgeCountUpdateAction = "android.intent.action.BADGE_COUNT_UPDATE";
        private const string ExtraBadgeCount = "badge_count";
        private const string ExtraPackageName = "badge_count_package_name";
        private const string ExtraClassName = "badge_count_class_name";

        protected override string Caller { get; } = nameof(BadgeManagerDroid);

        public BadgeManagerDroid(IRepository<BadgeEntity> repository, IAuthenticationManager authManager)
            : base(repository, authManager)
        {
        }

        protected override void SetBadgeOnAppIcon(int count)
        {
            try
            {
                var context = Android.App.Application.Context;
                // The counter belongs to the launcher entry of this app, named by package and
                // launcher activity.
                var launchIntent = context.PackageManager.GetLaunchIntentForPackage(context.PackageName);

                var intent = new Intent(BadgeCountUpdateAction);
                intent.PutExtra(ExtraBadgeCount, count);
                intent.PutExtra(ExtraPackageName, context.PackageName);
                intent.PutExtra(ExtraClassName, launchIntent?.Component?.ClassName);
                context.SendBroadcast(intent);
            }
            catch (System.Exception ex)
            {
                Logger.Error(Caller + ".SetBadgeOnAppIcon()", ex.Message, ex);
            }
        }
    }
}
