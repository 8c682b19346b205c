/*
 * Event message reporting which items of type T changed in a collection and how, as an AlterType;
 * both values are fixed at construction.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages
{
    public sealed class CollectionChangedMessage<T> : EventMessage
    {
        public IEnumerable<T> AlteredItems { get; }

        public AlterType AlterType { get; }

        public CollectionChangedMessage(IEnumerable<T> alteredItems, AlterType alterType)
        {
            AlteredItems = alteredItems;
            AlterType = alterType;
        }
    }
}
