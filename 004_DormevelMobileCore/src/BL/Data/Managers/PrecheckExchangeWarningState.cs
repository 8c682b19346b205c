/*
 * Flag set of exchange pre-check warnings, each tagged as a regular or blocking dialog; OK (0)
 * means no warning.
 */
using System;
using Dormevel.Mobile.Core.Utils.CommonAttributes;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    /// <summary>
    /// Values combine bitwise: PurgedPNR | NoShow is 1 + 64 = 65, both regular, while adding
    /// ReservationAlreadyRefunded gives 67, which includes a blocking flag.
    /// </summary>
    [Flags]
    public enum PrecheckExchangeWarningState
    {
        OK = 0,

        [DialogBehaviourAttribute(DialogBehaviour.Regular)]
        PurgedPNR = 1,

        [DialogBehaviourAttribute(DialogBehaviour.Blocking)]
        ReservationAlreadyRefunded = 2,

        [DialogBehaviourAttribute(DialogBehaviour.Regular)]
        AirlineSupportRequired = 4,

        [DialogBehaviourAttribute(DialogBehaviour.Regular)]
        NonBlockingAgentSupportRequired = 8,

        [DialogBehaviourAttribute(DialogBehaviour.Blocking)]
        BlockingAgentSupportRequired = 16,

        [DialogBehaviourAttribute(DialogBehaviour.Blocking)]
        TicketFareDecreaseIncreaseUpdateAccounting = 32,

        [DialogBehaviourAttribute(DialogBehaviour.Regular)]
        NoShow = 64,

        [DialogBehaviourAttribute(DialogBehaviour.Blocking)]
        SynchronizationRequirement = 128,
    }
}
