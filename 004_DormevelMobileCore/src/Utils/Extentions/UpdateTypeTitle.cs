/*
 * Gives an update type's title as the enum member's name.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.Utils.Extentions
{
	public static class UpdateTypeTitle
    {
        public static string GetUpdateTypeTitle(this UpdateType updateType)
        {
            return updateType.ToString();
        }
    }
}
