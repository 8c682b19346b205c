/*
 * Immutable pair telling whether a step is available and which index it has, both set once through
 * the constructor.
 */
using System;

namespace Dormevel.Mobile.Core.BL.SearchFlights.Contracts
{
    public struct StepIndexResult
    {
        #region Public Properties

        public bool Available { get; }
        public int Index { get; }

        #endregion Public Properties

        #region Constructors

        public StepIndexResult(bool available, int index)
        {
            Available = available;
            Index = index;
        }

        #endregion Constructors
    }
}
