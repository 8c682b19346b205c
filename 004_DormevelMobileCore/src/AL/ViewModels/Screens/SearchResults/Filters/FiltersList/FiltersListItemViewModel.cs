/*
 * Row model for one entry on the filters list screen. Its colours depend on whether the filter is
 * disabled or active, and its cross button clears the filter through a callback.
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.FiltersList
{
    public class FiltersListItemViewModel
    {
        const string _disabledTextColor = "#A5B1B7";
        const string _disabledIconTintColor = "#E4E9EB";
        const string _crossIconUnselectedGray = "#3378909C";
        const string _crossIconSelectedRed = "#FA6C7D";

        /// <summary>
        /// Set by the owning list screen and called with this row when the cross is tapped.
        /// </summary>
        internal Action<FiltersListItemViewModel> ClearFilter;
        internal AirSearchFilterType FilterType;
        internal bool IsDisabled;
        internal bool IsActive;

        public string Title;
        public string Description;

        public string TitleTextColor => IsDisabled ? _disabledTextColor : GlobalConstants.Color.DarkGrayText;
        public string DescriptionTextColor => IsDisabled ? _disabledTextColor : "#607D8B";
        /// <summary>
        /// Disabled takes priority over active; an enabled row uses the selected colour only when
        /// active.
        /// </summary>
        public string CrossIconTintColor => IsDisabled ? _disabledIconTintColor :
                                                         IsActive ? _crossIconSelectedRed : _crossIconUnselectedGray;
        public string ArrowIconTintColor => IsDisabled ? _disabledIconTintColor : GlobalConstants.Color.TintBlue;

        public void OnCrossButtonClick()
        {
            // The cross does nothing on disabled rows or on rows whose filter is not active.
            if (IsDisabled || !IsActive)
            {
                return;
            }

            ClearFilter?.Invoke(this);
        }
    }
}
