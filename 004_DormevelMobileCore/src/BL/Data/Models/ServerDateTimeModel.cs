/*
 * Holds one server time as an offset-aware local value, a UTC value and the offset.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models
{

    public class ServerDateTimeModel
    {
        public DateTimeOffset Local { get; set; }

        public DateTime UTC { get; set; }

        public TimeSpan Offset { get; set; }
    }
}
