/*
 * Keeps subscribers in a list, which holds them strongly while the aggregator holds them only
 * weakly. Each subscriber is subscribed when added and unsubscribed when deleted.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.EventsHub.IndieSubscribers
{
    public class IndieSubscribersRegistry
    {
        private List<IIndieSupscriber> _subscribers;

        public IndieSubscribersRegistry()
        {
            _subscribers = new List<IIndieSupscriber>();
        }

        public void AddSubscriber(IIndieSupscriber subscriber)
        {
            _subscribers.Add(subscriber);
            subscriber.Subscribe();
        }

        public bool DeleteSubscriber(IIndieSupscriber subscriber)
        {
            if (_subscribers == null)
            {
                return false;
            }
            
            // Unsubscribes even when the subscriber is not in the list; the return value only
            // reports whether it was there.
            subscriber.Unsubscribe();
            return _subscribers.Remove(subscriber);
        }
    }
}
