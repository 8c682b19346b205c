/*
 * Event-hub message naming the type of the activity that has become current; the type is fixed
 * when the message is constructed.
 */
using System;
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Droid.AL.Navigation.Events
{
    public class CurrentActivityChanged : EventMessage
    {
        public Type ActivityType { get; private set; }
        
        public CurrentActivityChanged( Type activityType )
        {
            ActivityType = activityType;
        }
    }
}
