/*
 * Event message carrying the sender, of type T, whose state changed.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages
{
    using BL.EventsHub;

    public class StateChanged<T> : EventMessage
    {
        public T Sender { get; }

        public StateChanged(T sender)
        {
            this.Sender = sender;
        }
    }
}
