/*
 * Routes event messages from publishers to subscribers within the process. Subscribe keeps one
 * Subscription per subscriber instance, listing the message types it wants; the Subscription holds
 * the subscriber weakly and finds its handler methods. Publish prunes dead entries and copies the
 * list under _lock, then calls every subscription outside the lock, so a handler may subscribe or
 * unsubscribe while delivery runs over the copy. The list is only read or changed under _lock.
 */
namespace Dormevel.Mobile.Core.BL.EventsHub
{
    using System.Collections.Generic;
    using System.Linq;

    public sealed class EventAggregator : IEventAggregator
    {
        private readonly object _lock = new object();
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public void Publish<TMessageType>(TMessageType message) where TMessageType : EventMessage
        {
            if (message == null)
            {
                return;
            }

            Subscription[] subscriberList;
            lock (_lock)
            {
                RemoveZombies();
                // This is a snapshot, so a subscriber added during this publish is first called on
                // the next one.
                subscriberList = subscriptions.Select(s => s).ToArray();
            }

            if (subscriberList == null || subscriberList.Length <= 0)
            {
                return;
            }

            // The runtime type is used rather than TMessageType, so a derived message published
            // through a base-typed variable still reaches handlers for the derived type.
            var sendType = message.GetType();
            foreach (Subscription Handler in subscriberList)
            {
                Handler.Handle(sendType, message);
            }
        }

        public void Subscribe<T>(object subscriber)
        {
            if (subscriber == null)
            {
                return;
            }

            lock (_lock)
            {
                // Matching is by reference, so a repeat Subscribe for the same instance adds a
                // type to its existing entry instead of creating a duplicate.
                Subscription foundEntry =
                    subscriptions.FirstOrDefault(
                        x => { return x.Matches(subscriber); });
                if (foundEntry != null)
                {
                    foundEntry.AddMessageTypeListener(typeof(T));
                    return;
                }
                var sub = new Subscription(subscriber);
                sub.AddMessageTypeListener(typeof(T));
                subscriptions.Add(sub);
            }
        }

        public void Unsubscribe(object subscriber)
        {
            if (subscriber == null)
            {
                return;
            }

            lock (_lock)
            {
                Subscription foundEntry =
                    subscriptions.FirstOrDefault(
                        x => x.Matches(subscriber));
                // Removes the whole entry, which ends delivery of every message type to this
                // subscriber.
                if (foundEntry != null)
                {
                    subscriptions.Remove(foundEntry);
                }
            }
        }

        public void Unsubscribe<T>(object subscriber)
        {
            if (subscriber == null)
            {
                return;
            }

            lock (_lock)
            {
                Subscription foundEntry =
                    subscriptions.FirstOrDefault(
                        x => { return x.Matches(subscriber); });
                // Removes only type T. When that was the last type, the Subscription clears its
                // target and the next Publish prunes it.
                if (foundEntry != null)
                {
                    foundEntry.RemoveMessageTypeListener(typeof(T));
                }
            }
        }

        private void RemoveZombies()
        {
            // Called only from Publish, inside the lock. It drops entries whose subscriber was
            // collected or whose last type was removed.
            subscriptions.RemoveAll(x => x.IsAlive == false);
        }
    }
}
