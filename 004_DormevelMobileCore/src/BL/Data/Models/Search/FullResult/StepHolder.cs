/*
 * Tracks a stepwise itinerary selection: its direction, the items chosen so far, and the
 * preselected price and currency. StepIndex is the number of chosen items, and 0 when the list is
 * null. The copy constructor builds a new list holding the same ItnyInfo objects. Adding to one
 * holder's list leaves the other holder's list unchanged, while the items themselves stay shared.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    public sealed class StepHolder : IStepHolder
    {
        public Direction SelectionDirection { get; set; }
        public List<ItnyInfo> SelectedInfo { get; set; }

        [JsonIgnore]
        public int StepIndex
        {
            get
            {
                if (SelectedInfo != null)
                {
                    return SelectedInfo.Count;
                }

                return 0;
            }
        }

        public decimal PreselectedPrice { get; set; }
        public string Currency { get; set; }
        public string TotalPriceFormatted { get; set; }

        public StepHolder()
        {
        }

        public StepHolder(StepHolder stepHolder)
        {
            SelectionDirection = stepHolder.SelectionDirection;
            // Always creates a list, even when the source list is null, so the copy never has a
            // null SelectedInfo.
            SelectedInfo = new List<ItnyInfo>(5);
            if (stepHolder.SelectedInfo != null)
            {
                SelectedInfo.AddRange(stepHolder.SelectedInfo);
            }

            PreselectedPrice = stepHolder.PreselectedPrice;
            Currency = stepHolder.Currency;
            TotalPriceFormatted = stepHolder.TotalPriceFormatted;
        }

        internal void ReverseDirection()
        {
            SelectionDirection = SelectionDirection.GetOpposite();
        }
    }

    public sealed class ItnyInfo
    {
        public string LegId;
        public string ItnyId;
        public int BaggageCnt;
    }
}
