namespace Dormevel.Mobile.Core.BL.EventsHub
{
    /// <summary>
    /// Implemented by a subscriber once for each message type it handles.
    /// </summary>
    public interface ISubscriber<TMessageType> : ISubscriber
            where TMessageType : EventMessage
    {
        void HandleEvent(TMessageType message);
    }

    /// <summary>
    /// Marker of every subscriber, whatever messages it handles.
    /// </summary>
    public interface ISubscriber
    {
    }
}
