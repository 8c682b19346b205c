/*
 * Publish/subscribe hub. Publish accepts only EventMessage types, while Subscribe and Unsubscribe
 * take any object plus an optional message type.
 */
using System;

namespace Dormevel.Mobile.Core.BL.EventsHub
{
    public interface IEventAggregator
    {
        void Publish<TMessageType>(TMessageType message) where TMessageType : EventMessage;
        void Subscribe<T>(Object subscriber);
        void Unsubscribe(Object subscriber);
        void Unsubscribe<T>(Object subscriber);
    }
}
