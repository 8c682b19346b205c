/*
 * Links one subscriber to the HandleEvent methods it exposes for each message type, holding the
 * subscriber through a weak reference so that subscribing does not keep it alive.
 * AddMessageTypeListener finds those methods by reflection and stores them keyed by message type.
 * Handle calls each stored method whose key is the message's type or a base of it. Once the last
 * type is removed, or the subscriber is collected, IsAlive becomes false and the aggregator drops
 * the entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Dormevel.Mobile.Core.BL.EventsHub
{
    internal class Subscription
    {
        private readonly WeakReference _subscriberReference;

        public bool IsAlive => _subscriberReference?.Target != null;

        private readonly Dictionary<Type, MethodInfo> supportedHandlers = new Dictionary<Type, MethodInfo>();

        public Subscription(object subscriber)
        {
            _subscriberReference = new WeakReference(subscriber);
        }

        public void AddMessageTypeListener(Type type)
        {
            var subscriber = _subscriberReference.Target;
            if (subscriber == null)
            {
                return;
            }

            // If the subscriber does not implement ISubscriber<T> for the requested type, no
            // handler is stored and the call has no effect.
            var subscribedInterfaces = subscriber.GetType().GetTypeInfo().ImplementedInterfaces.Select(t => t.GetTypeInfo());

            var genericSubscriberInterfaces = subscribedInterfaces.Where(x =>
                    typeof(ISubscriber).GetTypeInfo().IsAssignableFrom(x) &&
                    x.IsGenericType &&
                    type.GetTypeInfo() == x.GenericTypeArguments[0].GetTypeInfo());

            foreach (var typeInfo in genericSubscriberInterfaces)
            {
                var messageType = typeInfo.GenericTypeArguments[0];

                var methods = typeInfo.DeclaredMethods;

                foreach (MethodInfo methodInfo in methods)
                {
                    if (methodInfo.Name == nameof(ISubscriber<EventMessage>.HandleEvent) &&
                        methodInfo.GetParameters().Length == 1 &&
                        methodInfo.GetParameters()[0].ParameterType == messageType)
                    {
                        // This uses indexer assignment, so adding the same type twice overwrites
                        // the entry rather than throwing.
                        supportedHandlers[messageType] = methodInfo;
                    }
                }
            }
        }

        public void RemoveMessageTypeListener(Type type)
        {
            supportedHandlers?.Remove(type);
            if (supportedHandlers?.Count == 0)
            {
                // Clearing the target makes IsAlive false and makes Matches fail for the old
                // instance, so a later Subscribe by that instance creates a fresh entry.
                _subscriberReference.Target = null;
            }
        }

        public void Handle(Type messageType, object message)
        {
            object target = _subscriberReference.Target;
            if (target == null)
            {
                return;
            }

            // The copy lets a handler change this subscriber's types during delivery without
            // breaking the loop.
            var handlersCopy = supportedHandlers.ToArray();
            // For example, a handler stored for EventMessage receives every message, while a
            // handler for a subclass receives only that subclass and its descendants.
            foreach (var handler in handlersCopy)
            {
                // check for handlers related by inheritance
                if (handler.Key.GetTypeInfo().IsAssignableFrom(messageType.GetTypeInfo()))
                {
                    // An exception thrown by a handler is caught and discarded, so the remaining
                    // handlers still run.
                    try
                    {
                        handler.Value.Invoke(target, new[] { message });
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public bool Matches(object instance)
        {
            // This is a reference comparison; once the target is cleared or collected, it matches
            // nothing but null.
            return _subscriberReference.Target == instance;
        }
    }
}
