/*
 * Flag outcomes of a schedule-change rebooking; for example, Success together with
 * ClientRefreshRequired is 1 | 4 = 5.
 */
using System;
using Dormevel.Mobile.Core.Utils.CommonAttributes;

namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    [Flags]
    public enum ScheduleChangeRebookingOutcome
    {
        UNDEFINED = 0,

        Success = 1,

        Failure = 2,

        ClientRefreshRequired = 4,

        ClientCancelRequired = 8
    }
}
