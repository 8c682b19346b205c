/*
 * Display state for a button whose click is forwarded to ClickAction. The owner puts it into one
 * of two styles: selected dates (blue on white, not alerting) or a savings offer (white on orange,
 * alerting, showing the amount).
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates
{
    public class ChangeAlternativeDatesButtonViewModel
    {
        internal Action ClickAction;

        public string LeftText { get; private set; }
        
        public string BackgroundColor { get; private set; }
        
        public string ForegroundColor { get; private set; }
        
        internal bool IsAlerting { get; private set; }

        public void OnClick()
        {
            // Does nothing when no action has been assigned.
            ClickAction?.Invoke();
        }

        internal void SetSelectedDatesState()
        {
            ForegroundColor = GlobalConstants.Color.Blue;
            BackgroundColor = GlobalConstants.Color.White;
            // The label is upper-cased with the invariant culture, so the result does not depend
            // on the device language.
            LeftText = Dormevel.Mobile.Core.Resources.AppStrings.FullSearchResults_AlternativeDates_SelectedDates.ToUpperInvariant();
            IsAlerting = false;
        }

        internal void SetSavePrice(AmountModel amount)
        {
            ForegroundColor = GlobalConstants.Color.White;
            BackgroundColor = GlobalConstants.Color.Orange;
            
            LeftText = string.Format(Dormevel.Mobile.Core.Resources.AppStrings.FullSearchResults_AlternativeDates_SaveUpTo
                , amount.ToMoneyString(true));
            
            IsAlerting = true;
        }
    }
}
