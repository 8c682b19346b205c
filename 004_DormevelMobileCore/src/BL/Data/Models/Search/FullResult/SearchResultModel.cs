/*
 * Carries the state of a result update and the dates it belongs to. SearchDates holds the trip
 * type and departure dates and compares by value. Two instances are equal when they have the same
 * trip type and the same dates in the same positions.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    public sealed class SearchResultModel<T> where T: BaseItineraryViewModel
    {
        internal List<T> ItineraryViewModels;
        internal ChangeAlternativeDatesButtonViewModel ChangeDatesButton;
        internal bool ResultUpdated;
        internal bool DatesChanged;
        internal SearchDates CurrentDates;
        internal bool HaveCheaperTotalPrice;
        internal SortKind SortType;
        internal bool ShowCovidRestrictionsBanner { get; set; }
    }

    public sealed class SearchDates : IEquatable<SearchDates>
    {
        private DateTime[] _departureDates;
        public DateTime[] DepartureDates
        {
            // The getter creates a two-slot array on demand, so reading never yields null even
            // after null is set. Reading therefore has a side effect. Equals reads through this
            // property, so an instance set to null compares like one holding two default dates.
            get => _departureDates ?? (_departureDates = new DateTime[2]);
            set => _departureDates = value;
        }

        public TripType TripType { get; set; }

        /// <summary>
        /// DateTime is a value type, so the cloned array is fully independent of the source array.
        /// </summary>
        public SearchDates Clone() 
        {
            return new SearchDates
            {
                TripType = TripType,
                DepartureDates = (DateTime[]) DepartureDates.Clone()
            };
        }

        /// <summary>
        /// Checks trip type first, then length, then each position. For example, {d1, d2} and {d1,
        /// default} differ at index 1.
        /// </summary>
        public bool Equals(SearchDates other)
        {
            if (other == null)
            {
                return false;
            }

            if (other.TripType != TripType)
            {
                return false;
            }

            if (other.DepartureDates == null ^ DepartureDates == null)
            {
                return false;
            }

            if (other.DepartureDates != null && DepartureDates != null)
            {
                if (other.DepartureDates.Length != DepartureDates.Length)
                {
                    return false;
                }

                for (int i = 0; i < DepartureDates.Length; i++)
                {
                    if (other.DepartureDates[i] != DepartureDates[i])
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
