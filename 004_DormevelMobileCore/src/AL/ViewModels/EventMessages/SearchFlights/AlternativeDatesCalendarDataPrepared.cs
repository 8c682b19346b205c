/*
 * Event message carrying alternative dates calendar data, fixed at construction. It also has a
 * settable LoadingFinished flag and an Error exception that stays null unless assigned.
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights
{
    public class AlternativeDatesCalendarDataPrepared : EventMessage
    {
        public AlternativeDatesCalendar Data { get; private set; }

        public bool LoadingFinished { get; set; }

        public Exception Error { get; set; }

        public AlternativeDatesCalendarDataPrepared(AlternativeDatesCalendar data)
        {
            Data = data;
        }
    }
}
