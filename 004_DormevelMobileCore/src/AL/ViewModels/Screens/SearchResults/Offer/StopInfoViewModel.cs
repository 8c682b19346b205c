/*
 * Describes the stops of one flight sector for display: the count, a title for it, and a tooltip
 * listing each stop. Each StopDescriptionRow turns a location and a stop duration into two texts,
 * which are built on first read and then kept. The tooltip joins those texts for all rows.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Tooltips.Common;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.Resources;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer {
    public class StopInfoViewModel : INumStopsContained{
        public List<StopDescriptionRow> StopDescriptions;
        /// <summary>
        /// Reads the list directly, so the list given to the constructor must not be null when the
        /// count or the button flag is read.
        /// </summary>
        public int NumStops => StopDescriptions.Count;

        public bool ShowStopsButton => NumStops > 0;

        public string StopsCountTitle => NumStops.GetStopsCountTitle();

        public TextLinesToolTipViewModel Tooltip => GetTooltip();

        public string StopsDetailsTooltipTitle => AppStrings.OfferDetails_Sector_StopDetails_TooltipTitle;

        public StopInfoViewModel(List<StopDescriptionRow> stopsInfo) {
            StopDescriptions = stopsInfo;
        }

        /// <summary>
        /// Built anew on each read of Tooltip. Each stop becomes the stop-duration format filled
        /// with its location, a line break and its duration, and stops are separated by one blank
        /// line.
        /// </summary>
        private TextLinesToolTipViewModel GetTooltip() {
            var tooltip = new TextLinesToolTipViewModel {
                TitleText = AppStrings.OfferDetails_Sector_StopDetails_TooltipTitle,
                DescriptionDetails = string.Join(Environment.NewLine + Environment.NewLine,
                    StopDescriptions?
                    .Select(x => 
                        string.Format(AppStrings.OfferDetails_Sector_StopDetails_StopDurationTitle, 
                                        x.LocationNameTitle, 
                                        Environment.NewLine, 
                                        x.StopDurationTitle))
                )
            };

            return tooltip;
        }
    }

    public class StopDescriptionRow {
        /// <summary>
        /// for example, from scope API: 'Vienna, Austria (VIE)'
        /// </summary>
        private const string LocationFormatString = "{0}, {1} ({2})";

        private readonly Mobile.Core.BL.Data.Models.Search.Offer.GeoLocationNativeApiModel _location;
        private double _duration;

        private string _locationNameTitle;
        public string LocationNameTitle => _locationNameTitle ?? (_locationNameTitle = GetLocationTitle());

        private string _stopDurationTitle;
        public string StopDurationTitle => _stopDurationTitle ?? (_stopDurationTitle = _duration.ToSimpleRelativeNotation());

        public StopDescriptionRow(Mobile.Core.BL.Data.Models.Search.Offer.GeoLocationNativeApiModel location, double duration) {
            _location = location;
            _duration = duration;
        }

        

        private string GetLocationTitle() {
            // A missing location gives an empty title instead of a formatted one.
            if (_location == null)
                return string.Empty;
            // Fills the format with metro name, country name and location id, in that order.
            return string.Format(LocationFormatString, _location.MetroName, _location.CountryName, _location.LocationId);
        }
    }
    
}
