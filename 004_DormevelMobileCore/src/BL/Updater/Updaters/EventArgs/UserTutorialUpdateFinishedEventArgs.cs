/*
 * Finished event for a UserTutorial update, with a success flag and an optional exception; the
 * update type is fixed to UserTutorial.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;
using System;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class UserTutorialUpdateFinishedEventArgs : UpdateFinishedEventArgs
    {
        public UserTutorialUpdateFinishedEventArgs(bool isSuccess, Exception error = null) : base(isSuccess, UpdateType.UserTutorial, error)
        {
        }
    }
}
