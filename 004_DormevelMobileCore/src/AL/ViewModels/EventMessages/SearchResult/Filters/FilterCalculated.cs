/*
 * Two event messages carrying computed filter view models: one holds a flat list, the other holds
 * a list of lists plus a list of headers.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult.Filters
{
    public class FilterCalculated<TFilter> : EventMessage
    {
        public List<TFilter> ViewModels { get; }

        public FilterCalculated(List<TFilter> viewModels)
        {
            ViewModels = viewModels;
        }
    }

    /// <summary>
    /// Differs from the single-parameter version only in generic arity, which lets both share the
    /// name FilterCalculated.
    /// </summary>
    public class FilterCalculated<TFilter, TFilterHeader> : EventMessage
    {
        public List<List<TFilter>> ViewModels { get; }

        public List<TFilterHeader> Headers { get; }

        public FilterCalculated(List<List<TFilter>> viewModels, List<TFilterHeader> headers)
        {
            ViewModels = viewModels;
            Headers = headers;
        }
    }
}
