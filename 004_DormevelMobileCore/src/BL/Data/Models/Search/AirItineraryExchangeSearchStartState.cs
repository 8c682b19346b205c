/*
 * Flag set of problems found when an exchange search starts, each tagged with a dialog behaviour,
 * Blocking or Regular.
 */
using System;
using Dormevel.Mobile.Core.Utils.CommonAttributes;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    /// <summary>
    /// Bits 0, 1, 4 and 5 are used, so InfantUpgradeRequired | NonChangeableWaiverDoesNotApply is 1
    /// + 16 = 17. OK (0) means no flag is set.
    /// </summary>
    [Flags]
    public enum AirItineraryExchangeSearchStartState
    {
        OK = 0,

        [DialogBehaviour(DialogBehaviour.Regular)]
        InfantUpgradeRequired = 1 << 0,

        [DialogBehaviour(DialogBehaviour.Regular)]
        ChildUpgradeRequired = 1 << 1,

        [DialogBehaviour(DialogBehaviour.Blocking)]
        NonChangeableWaiverDoesNotApply = 1 << 4,

        [DialogBehaviour(DialogBehaviour.Regular)]
        ChangeableWaiverDoesNotApply = 1 << 5
    }
}
