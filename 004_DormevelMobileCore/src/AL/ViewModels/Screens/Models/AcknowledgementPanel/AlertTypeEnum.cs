/*
 * Bit flags for acknowledgement panel alert kinds, and values combine. For example,
 * FlightStatsChange | ScheduleChange is 1 + 8 = 9, and None is 0.
 */
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Models.AcknowledgementPanel
{
    [Flags]
    public enum AlertTypeEnum
    {
        None = 0,
        FlightStatsChange = 1,
        WKChange = 2,
        IssuedScheduleChange = 4,
        ScheduleChange = 8,
        DelayAdvance = 16
    }
}
