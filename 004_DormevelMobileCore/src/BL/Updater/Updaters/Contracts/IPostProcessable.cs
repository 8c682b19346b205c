/*
 * Declares one parameterless hook, PostUpdateProcessing, for follow-up work after updates.
 */
namespace Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts
{
    public interface IPostProcessable
    {
        void PostUpdateProcessing();
    }
}
