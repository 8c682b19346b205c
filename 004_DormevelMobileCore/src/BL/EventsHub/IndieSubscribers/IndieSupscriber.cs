/*
 * Base for a subscriber that registers itself with the event hub for one message type T and
 * handles that type in HandleEvent, which the hub calls by reflection through ISubscriber<T>.
 */
using System;


namespace Dormevel.Mobile.Core.BL.EventsHub.IndieSubscribers
{
    public abstract class IndieSupscriber<T> : IIndieSupscriber, ISubscriber<T> where T : EventMessage
    {
        private IEventAggregator _eventAggregator;
        protected IEventAggregator EventHub
        {
            // Resolved from the container on first use and then cached, so the container must be
            // ready before Subscribe or Unsubscribe runs.
            get { return _eventAggregator ?? (_eventAggregator = App.IoCContainer.Resolve<IEventAggregator>()); }
        }

        public void Subscribe()
        {
            EventHub.Subscribe<T>(this);
        }

        public void Unsubscribe()
        {
            EventHub.Unsubscribe<T>(this);
        }

        public abstract void HandleEvent(T message);
    }
}
