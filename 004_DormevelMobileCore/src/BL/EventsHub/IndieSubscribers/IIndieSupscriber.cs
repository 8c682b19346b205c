/*
 * Contract for an object that subscribes and unsubscribes itself without arguments.
 */
namespace Dormevel.Mobile.Core.BL.EventsHub.IndieSubscribers
{
    public interface IIndieSupscriber
    {
        void Subscribe();
        void Unsubscribe();
    }
}
