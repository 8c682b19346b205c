/*
 * Leg-details screen parameter that adds a step holder, an optional leg to highlight and a bottom
 * button action to the shared search results fields. It computes the selected leg IDs from the
 * step holder.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public class LegDetailsScreenNavigationParameter : SearchResultsNavigationParameter, ILegHighlighterParams
    {
        public StepHolder StepHolder;
        public int? LegToHighlight { get; set; }
        /// <summary>
        /// Left out of JSON because it is recomputed from StepHolder on each read; it is null when
        /// StepHolder is null.
        /// </summary>
        [JsonIgnore]
        public List<string> SelectedLegIds => StepHolder?.SelectedInfo.Select(s => s.LegId).ToList();
        public LegDetailsBottomButtonAction BottomButtonAction;

        public LegDetailsScreenNavigationParameter() : base() { }

        public LegDetailsScreenNavigationParameter(ISearchProcessNavigationParameter searchProcessNavigation) : base(searchProcessNavigation) { }
    }
}
