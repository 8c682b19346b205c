namespace Dormevel.Mobile.Core.AL.Services
{
    /// <summary>
    /// This sets the user id from outside.
    /// </summary>
    public interface IUserDataSetter
    {
        /// <summary>
        /// Set user data from outside
        /// </summary>
        /// <param name="userId"></param>
        void SetUserId(string userId);
    }
}
