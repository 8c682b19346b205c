/*
 * Exposes the last known price as a past-search list item, next to an awaitable LoadLastKnownPrice
 * call.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface ILastKnownPriceLoader
    {
        PastSearchItemViewModel LastKnownPrice { get; }

        Task LoadLastKnownPrice();
    }
}
