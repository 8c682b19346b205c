/*
 * Finished event for a Content update, with a success flag and an optional exception; the update
 * type is fixed to Content.
 */
using System;
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs
{
    public sealed class ContentUpdateFinishedEventArgs : UpdateFinishedEventArgs
    {
        public ContentUpdateFinishedEventArgs(bool isSuccess, Exception error = null)
            : base(isSuccess, UpdateType.Content, error)
        {
        }
    }
}
