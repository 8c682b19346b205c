/*
 * Turns a flight sector's status details into three display models: main status, sub-status and
 * alert. Each model carries display text, a hex color string, an approval flag and whether the
 * change can be declined. GetFlightStatusInfo drives the process. It reads
 * flight.State.StatusDetails through the three Get...StatusModel methods, which call the matching
 * text and color methods and GetCanDecline. The main status uses MainStatus, the sub-status uses
 * SubStatus and the alert uses MostPriorityStatus. Every step is virtual, so a derived screen can
 * replace one rule without touching the rest.
 */
using Dormevel.Mobile.Core.AL.Screens.Models;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.Resources;
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public class BaseItineraryScreenViewModel : BaseScreenViewModel
    {
        #region Flight Status

        /// <summary>
        /// Returns null for a null flight. The three model builders below dereference flight.State
        /// without any null check of their own.
        /// </summary>
        public virtual FlightStatusInfo GetFlightStatusInfo(OrderAirItinerarySectorViewModel flight)
        {
            if (flight == null)
            {
                return null;
            }

            var flightStatusInfo = new FlightStatusInfo();

            // In this base implementation, SubStatus can end up null when the flight has no
            // recognised sub-status, while Status and AlertStatus are always built.
            flightStatusInfo.SubStatus = GetSubStatusModel(flight);
            flightStatusInfo.Status = GetMainStatusModel(flight);
            flightStatusInfo.AlertStatus = GetAlertStatusModel(flight);

            return flightStatusInfo;
        }

        /// <summary>
        /// IsApproved and CanDecline are both evaluated for MainStatus, so under the base
        /// GetCanDecline rule, this model can be declined only when the main status is
        /// ScheduleChange.
        /// </summary>
        public virtual StatusViewModel GetMainStatusModel(OrderAirItinerarySectorViewModel flight)
        {
            var statusDetails = flight.State.StatusDetails;

            return new StatusViewModel
            {
                StatusText = GetMainStatusText(statusDetails, flight),
                StatusHexColor = GetMainStatusColor(statusDetails),
                IsApproved = statusDetails.IsChangeApproved(statusDetails.MainStatus),
                CanDecline = GetCanDecline(statusDetails.MainStatus)
            };
        }

        public virtual StatusViewModel GetSubStatusModel(OrderAirItinerarySectorViewModel flight)
        {
            var statusDetails = flight.State.StatusDetails;

            // When SubStatus is not one of FlightStatusTypeEnum.SubStatuses, the method returns
            // null rather than an empty model, so callers must allow for a missing sub-status.
            if (!statusDetails.SubStatus.IsOneOf(FlightStatusTypeEnum.SubStatuses))
            {
                return null;
            }

            return new StatusViewModel
            {
                StatusText = GetSubStatusText(statusDetails, flight),
                StatusHexColor = GetSubStatusColor(statusDetails),
                IsApproved = statusDetails.IsChangeApproved(statusDetails.SubStatus),
                CanDecline = GetCanDecline(statusDetails.SubStatus)
            };
        }

        /// <summary>
        /// Built from MostPriorityStatus, so the alert's text, approval flag and decline flag all
        /// follow that single status.
        /// </summary>
        public virtual StatusViewModel GetAlertStatusModel(OrderAirItinerarySectorViewModel flight)
        {
            var statusDetails = flight.State.StatusDetails;

            return new StatusViewModel
            {
                StatusText = GetAlertStatusText(statusDetails, flight),
                StatusHexColor = GetAlertStatusColor(statusDetails),
                IsApproved = statusDetails.IsChangeApproved(statusDetails.MostPriorityStatus),
                CanDecline = GetCanDecline(statusDetails.MostPriorityStatus)
            };
        }

        /// <summary>
        /// Tests MainStatus against each listed value in turn and returns the first match. Any
        /// value not listed falls through to the scheduled text.
        /// </summary>
        public virtual string GetMainStatusText(StatusDetailModel statusDetails, OrderAirItinerarySectorViewModel flight)
        {
            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.Canceled))
            {
                return AppStrings.FlightStatus_Cancelled.ToUpper();
            }

            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.NotOperational))
            {
                return AppStrings.FlightStatus_NotOperational.ToUpper();
            }

            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.Landed))
            {
                return AppStrings.FlightStatus_Landed.ToUpper();
            }

            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.LandedEst))
            {
                // The estimated variants join the base word and the estimated prefix with one
                // space and upper-case the whole result, so the prefix comes after the word.
                return ($"{AppStrings.FlightStatus_Landed} {AppStrings.FlightStatus_EstimatedPrefix}").ToUpper();
            }

            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.Redirected))
            {
                return AppStrings.FlightStatus_Redirected.ToUpper();
            }

            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.Diverted))
            {
                return AppStrings.FlightStatus_Diverted.ToUpper();
            }

            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.GoToGate))
            {
                return AppStrings.FlightStatus_GoToGate.ToUpper();
            }

            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.CheckIn))
            {
                return AppStrings.FlightStatus_CheckIn.ToUpper();
            }

            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.EnRoute))
            {
                return AppStrings.FlightStatus_EnRoute.ToUpper();
            }

            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.EnRouteEst))
            {
                return ($"{AppStrings.FlightStatus_EnRoute} {AppStrings.FlightStatus_EstimatedPrefix}").ToUpper();
            }

            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.DataSourceNeeded))
            {
                return AppStrings.FlightStatus_DataSourceNeeded.ToUpper();
            }

            return AppStrings.FlightStatus_Scheduled.ToUpper();
        }

        /// <summary>
        /// Repeats the sub-status guard because this method is public and virtual and can be called
        /// without GetSubStatusModel. Unrecognised sub-statuses give an empty string, not null.
        /// </summary>
        public virtual string GetSubStatusText(StatusDetailModel statusDetails, OrderAirItinerarySectorViewModel flight)
        {
            if (!statusDetails.SubStatus.IsOneOf(FlightStatusTypeEnum.SubStatuses))
            {
                return String.Empty;
            }

            if (statusDetails.SubStatus.Is(FlightStatusTypeEnum.ScheduleChange))
            {
                return AppStrings.FlightStatus_ScheduleChange.ToUpper();
            }

            if (statusDetails.SubStatus.Is(FlightStatusTypeEnum.DepartureDelay))
            {
                // Departure delay and advance compare the best-known departure time with the
                // scheduled DepartureDate; the arrival cases below use the arrival pair in the
                // same way. The duration text follows the upper-cased label after one space.
                var delayDuration = GetDelayDurationString(flight.DepartureDateBest, flight.DepartureDate);
                var delayed = AppStrings.FlightStatus_Delayed.ToUpper();

                return $"{delayed} {delayDuration}";
            }

            if (statusDetails.SubStatus.Is(FlightStatusTypeEnum.DepartureAdvance))
            {
                var advanceDuration = GetAdvanceDurationString(flight.DepartureDateBest, flight.DepartureDate);
                var departure = AppStrings.FlightStatus_EarlyDeparture.ToUpper();

                return $"{departure} {advanceDuration}";
            }

            if (statusDetails.SubStatus.Is(FlightStatusTypeEnum.ArrivalDelay))
            {
                var delayDuration = GetDelayDurationString(flight.ArrivalDateBest, flight.ArrivalDate);
                var delayed = AppStrings.FlightStatus_DelayArrival.ToUpper();

                return $"{delayed} {delayDuration}";
            }

            if (statusDetails.SubStatus.Is(FlightStatusTypeEnum.ArrivalAdvance))
            {
                var advanceDuration = GetAdvanceDurationString(flight.ArrivalDateBest, flight.ArrivalDate);
                var arrived = AppStrings.FlightStatus_EarlyArrival.ToUpper();

                return $"{arrived} {advanceDuration}";
            }

            return String.Empty;
        }

        /// <summary>
        /// Takes the span returned by DelayedFor, reads its TotalHours, formats that with
        /// GetTimeSpan and passes the text to NotEmpty with "-". For a 45-minute span, TotalHours
        /// is 0.75, and that is the number GetTimeSpan receives.
        /// </summary>
        protected static string GetDelayDurationString(DateTime bestTime, DateTime initialTime)
        {
            return bestTime
                .DelayedFor(initialTime)
                .TotalHours
                .GetTimeSpan()
                .NotEmpty("-");
        }

        /// <summary>
        /// Same chain as GetDelayDurationString but with AdvancedFor; it serves the early-departure
        /// and early-arrival texts.
        /// </summary>
        protected static string GetAdvanceDurationString(DateTime bestTime, DateTime initialTime)
        {
            return bestTime
                .AdvancedFor(initialTime)
                .TotalHours
                .GetTimeSpan()
                .NotEmpty("-");
        }

        /// <summary>
        /// Passes flight.RouteTitleShort to String.Format as argument {0} of the chosen message.
        /// Checks run in order with ScheduleChange first, and a status not listed here, such as
        /// Landed, yields an empty string.
        /// </summary>
        public virtual string GetAlertStatusText(StatusDetailModel statusDetails, OrderAirItinerarySectorViewModel flight)
        {
            if (statusDetails.MostPriorityStatus.Is(FlightStatusTypeEnum.ScheduleChange))
            {
                return String.Format(AppStrings.ScheduleChangeAlert_Message_ScheduleChange, flight.RouteTitleShort);
            }

            if (statusDetails.MostPriorityStatus.Is(FlightStatusTypeEnum.Canceled))
            {
                return String.Format(AppStrings.ScheduleChangeAlert_Message_Cancelled, flight.RouteTitleShort);
            }

            if(statusDetails.MostPriorityStatus.Is(FlightStatusTypeEnum.Diverted))
            {
                return String.Format(AppStrings.ScheduleChangeAlert_Message_Diverted, flight.RouteTitleShort);
            }

            if (statusDetails.MostPriorityStatus.Is(FlightStatusTypeEnum.DepartureDelay))
            {
                return String.Format(AppStrings.ScheduleChangeAlert_Message_Delayed, flight.RouteTitleShort);
            }

            if (statusDetails.MostPriorityStatus.Is(FlightStatusTypeEnum.DepartureAdvance))
            {
                return String.Format(AppStrings.ScheduleChangeAlert_Message_Advanced, flight.RouteTitleShort);
            }

            if (statusDetails.MostPriorityStatus.Is(FlightStatusTypeEnum.ArrivalDelay))
            {
                return String.Format(AppStrings.ScheduleChangeAlert_Message_ArrivalDelayed, flight.RouteTitleShort);
            }

            if (statusDetails.MostPriorityStatus.Is(FlightStatusTypeEnum.ArrivalAdvance))
            {
                return String.Format(AppStrings.ScheduleChangeAlert_Message_ArrivalAdvanced, flight.RouteTitleShort);
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns either a GlobalConstants.Color value or the literal "#333333", which is also the
        /// fallback when nothing below matches.
        /// </summary>
        public virtual string GetMainStatusColor(StatusDetailModel statusDetails)
        { 
            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.Canceled))
            {
                return GlobalConstants.Color.Red;
            }

            // The four en-route and landed values are OR-combined into one mask, and IsOneOf tests
            // MainStatus against it.
            if (statusDetails.MainStatus.IsOneOf(FlightStatusTypeEnum.EnRoute
                | FlightStatusTypeEnum.EnRouteEst
                | FlightStatusTypeEnum.Landed
                | FlightStatusTypeEnum.LandedEst))
            {
                return GlobalConstants.Color.Green;
            }

            // A diversion stays red until IsChangeApproved reports it as approved; after that it
            // takes the "#333333" value.
            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.Diverted))
            {
                if (!statusDetails.IsChangeApproved(FlightStatusTypeEnum.Diverted))
                {
                    return GlobalConstants.Color.Red;
                }
                else
                {
                    return "#333333";
                }
            }

            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.GoToGate))
            {
                return GlobalConstants.Color.Orange;
            }

            if (statusDetails.MainStatus.Is(FlightStatusTypeEnum.CheckIn))
            {
                return GlobalConstants.Color.DarkYellow;
            }

            return "#333333";
        }

        public virtual string GetSubStatusColor(StatusDetailModel statusDetails)
        {
            // Red is used only for a sub-status that exists and is not yet approved; a missing or
            // approved sub-status gets "#333333".
            if ((!statusDetails.SubStatus.IsOneOf(FlightStatusTypeEnum.SubStatuses)) 
                || (statusDetails.IsChangeApproved(statusDetails.SubStatus)))
            {
                return "#333333";
            }

            return GlobalConstants.Color.Red;
        }

        public virtual string GetAlertStatusColor(StatusDetailModel statusDetails)
        {
            // The base alert color ignores its argument and is red for every status.
            return GlobalConstants.Color.Red;
        }

        protected virtual bool GetCanDecline(FlightStatusTypeEnum statusToCheck)
        {
            // Only ScheduleChange can be declined; every other status, including delays,
            // cancellations and diversions, returns false.
            return statusToCheck.Is(FlightStatusTypeEnum.ScheduleChange);
        }

        #endregion
    }
}
