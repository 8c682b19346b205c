/*
 * Holds one selection step's state: its direction, the chosen itinerary infos and a preselected
 * price.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    public interface IStepHolder
    {
        Direction SelectionDirection { get; set; }
        List<ItnyInfo> SelectedInfo { get; set; }
        decimal PreselectedPrice { get; set; }
    }
}
