/*
 * Builds display rows for a layover between two flight sectors. ExtractLayoversList reads the
 * sector's layover flags and creates one LayoverViewModel per kind. Each row formats its own
 * description, location text and tooltip from the arrival airport, the next departure airport, the
 * metro name and the ground time. The location text and tooltip are computed once in the
 * constructor, and the description is cached on its first read.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Tooltips.Common;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Layovers
{
    public sealed class LayoverViewModel : BaseScreenViewModel
    {
        private readonly string _airport;
        private readonly string _nextAirport;
        private readonly string _location;
        private readonly double _groundDuration;
        private readonly string _durationText;
        private readonly string _locationText;
        private string _descriptionText;
        private readonly TextLinesToolTipViewModel _tooltip;

        private string durationText => _durationText;
        public string LocationText => _locationText;
        public string DescriptionText => _descriptionText ?? (_descriptionText = GetDescriptionText());
        public TextLinesToolTipViewModel Tooltip => _tooltip;
        /// <summary>
        /// Normal layovers are plain rows, so a tooltip is offered only for the three problem
        /// kinds.
        /// </summary>
        public bool CanShowTooltip => LayoverType != SectorLayover.Normal;

        public SectorLayover LayoverType { get; }

        /// <summary>
        /// Null sectors or locations are tolerated and leave the matching fields null, and a
        /// missing ground duration counts as 0 hours.
        /// </summary>
        public LayoverViewModel(SectorLayover type, FlightSectorNativeApiModel sector, FlightSectorNativeApiModel nextSector)
        {
            _airport = sector?.ArrivalLocation?.LocationId;
            _nextAirport = nextSector?.DepartureLocation?.LocationId;
            LayoverType = type;
            _location = sector?.ArrivalLocation?.MetroName;
            _groundDuration = sector?.GroundDurationHours ?? 0;
            // Order matters here: the duration text must exist before the location text, and both
            // must exist before the tooltip, whose title reads DescriptionText and LocationText.
            _durationText = _groundDuration.GetSafe().ToSimpleRelativeNotation();
            _locationText = GetLocationText();
            _tooltip = GetTooltip();
        }

        public static List<LayoverViewModel> ExtractLayoversList(
            FlightSectorNativeApiModel sector,
            FlightSectorNativeApiModel nextSector)
        {
            var result = new List<LayoverViewModel>();

            // A null sector gives an empty list.
            if (sector == null)
            {
                return result;
            }

            var layoverType = sector.LayoverType;
            var location = sector.ArrivalLocation.MetroName;
            var groundDuration = sector.GroundDurationHours;
            var nextAirport = nextSector?.DepartureLocation?.LocationId;

            // The flags can combine, so one row is added for each set flag, in the order tight
            // connection, overnight, airport change.
            if (layoverType.HasFlag(LayoverTypeNativeApiModel.TightConnection))
            {
                result.Add(new LayoverViewModel(SectorLayover.TightConnection, sector, nextSector));
            }

            if (layoverType.HasFlag(LayoverTypeNativeApiModel.OvernightRequired))
            {
                result.Add(new LayoverViewModel(SectorLayover.Overnight, sector, nextSector));
            }

            if (layoverType.HasFlag(LayoverTypeNativeApiModel.AirportChangeRequired))
            {
                result.Add(new LayoverViewModel(SectorLayover.AirportChange, sector, nextSector));
            }

            // A normal row goes first when no flag is set or when airport change is the only one.
            // For example, airport change alone gives [Normal, AirportChange], while tight
            // connection plus airport change gives [TightConnection, AirportChange].
            if (result.Count == 0 || (result.Count == 1 && result.Exists(x => x.LayoverType == SectorLayover.AirportChange)))
            {
                result.Insert(0, new LayoverViewModel(SectorLayover.Normal, sector, nextSector));
            }

            return result;
        }

        private string GetDescriptionText()
        {
            // Tight connection and overnight put the duration into their text, airport change uses
            // a fixed text, and a normal layover has none.
            switch (LayoverType)
            {
                case SectorLayover.Normal:
                    return string.Empty;
                case SectorLayover.TightConnection:
                    return string.Format(AppStrings.Layover_TightConnection_Description, durationText);
                case SectorLayover.AirportChange:
                    return AppStrings.Layover_AirportChange_Description;
                case SectorLayover.Overnight:
                    return string.Format(AppStrings.Layover_Overnight_Description, durationText);
                default:
                    return string.Empty;
            }
        }

        private string GetLocationText()
        {
            switch (LayoverType)
            {
                // Only the normal row carries the duration beside the metro name; the other kinds
                // show the metro name alone.
                case SectorLayover.Normal:
                    return string.Format(AppStrings.Layover_Plain, durationText, _location);
                case SectorLayover.TightConnection:
                case SectorLayover.AirportChange:
                case SectorLayover.Overnight:
                    return string.Format(AppStrings.Layover_Location, _location);
                default:
                    return string.Empty;
            }
        }

        private TextLinesToolTipViewModel GetTooltip()
        {
            // The title joins the description and the location with a space. For airport change,
            // the details name the arrival airport and the next departure airport.
            var tooltip = new TextLinesToolTipViewModel { TitleText = DescriptionText + " " + LocationText };

            switch (LayoverType)
            {
                case SectorLayover.AirportChange:
                    tooltip.DescriptionDetails = string.Format(AppStrings.Offer_Layover_TooltipAirportChangeDescription, _airport, _nextAirport);
                    break;
                case SectorLayover.Overnight:
                    tooltip.DescriptionDetails = AppStrings.Offer_Layover_TooltipOvernightDescription;
                    break;
                case SectorLayover.TightConnection:
                    tooltip.DescriptionDetails = AppStrings.Offer_Layover_TooltipTightConnectionDescription;
                    break;
                default:
                    tooltip.DescriptionDetails = string.Empty;
                    break;
            }

            return tooltip;
        }
    }
}
