/*
 * Gives the user id to two reporting SDKs: Bugfender stores it as a device string under a constant
 * key, and App Center sets it as its user id.
 */
using Dormevel.Mobile.Core.AL.Services;
using Com.Bugfender.Sdk;
using GC = Dormevel.Mobile.Core.GlobalConstants;
using Microsoft.AppCenter;

namespace Dormevel.Mobile.Droid.AL.Services
{
    public sealed class UserDataSetter : IUserDataSetter
    {
        public void SetUserId(string userId)
        {
            Bugfender.SetDeviceString(GC.Bugfender.UserIdKey, userId);
            AppCenter.SetUserId(userId);
        }
    }
}
