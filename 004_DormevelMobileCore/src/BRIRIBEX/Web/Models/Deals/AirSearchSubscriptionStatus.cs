/*
 * Subscription states with implicit values, from UNDEFINED 0 through Removed 3.
 */
namespace BRIRIBEX.Web.Models.Deals
{
    public enum AirSearchSubscriptionStatus
    {
        UNDEFINED,
        Enabled,
        Disabled,
        Removed
    }
}
