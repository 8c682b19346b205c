/*
 * Finished event for a UserProfile update, with a success flag and an optional exception; the
 * update type is fixed to UserProfile.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;
using System;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class UserProfileUpdateFinishedEventArgs : UpdateFinishedEventArgs
    {
        public UserProfileUpdateFinishedEventArgs(bool isSuccess, Exception error = null)
            : base(isSuccess, UpdateType.UserProfile, error)
        {
        }
    }
}
