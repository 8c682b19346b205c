/*
 * Update request for the UserProfile type with no extra data; ToString prints only the type, as
 * "Type: UserProfile".
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Model
{
    public sealed class UserProfileUpdateParams : BaseUpdateItem
    {
        public UserProfileUpdateParams() : base(UpdateType.UserProfile)
        {
        }

        public override string ToString()
        {
            return $"Type: {this.UpdateType}";
        }
    }
}
