/*
 * Tracks, per OneShotActionType, whether a one-time action has been marked done, plus a separate
 * Migrate call.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IOneShotActionManager
    {
        bool GetIsDone(OneShotActionType actionType);

        void SetActionAsDone(OneShotActionType actionType);

        void Migrate();
    }
}
