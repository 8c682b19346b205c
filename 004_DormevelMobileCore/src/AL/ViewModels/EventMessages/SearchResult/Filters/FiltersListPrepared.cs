/*
 * Event message carrying prepared filter data of any type TFilter, set once in the constructor.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult.Filters
{
    using BL.EventsHub;

    public sealed class FiltersListPrepared<TFilter> : EventMessage
    {
        public FiltersListPrepared(TFilter filterData)
        {
            FilterData = filterData;
        }

        public TFilter FilterData { get; }
    }
}
