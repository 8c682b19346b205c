/*
 * Which home screen variant to show: empty, hot deals or widgets.
 */
namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    public enum HomeScreenTypeEnum
    {
        Empty,

        HotDeals,

        Widgets
    }
}
