/*
 * Holds the add-flight button's visibility, title, active state and inactive reason. A click runs
 * the callback set by its owner only when the button is both visible and active.
 */
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity
{
    public sealed class AddFlightButtonViewModel
    {
        public bool Visible { get; internal set; }
        internal Action AddButtonClickCallback { get; set; }

        public string AddFlightButtonTitle { get; internal set; }

        public bool AddFlightButtonActive { get; internal set; }
        public string InactiveButtonReason { get; internal set; }

        public void OnAddButtonClick()
        {
            if(!AddFlightButtonActive || !Visible)
            {
                return;
            }

            AddButtonClickCallback?.Invoke();
        }
    }
}
