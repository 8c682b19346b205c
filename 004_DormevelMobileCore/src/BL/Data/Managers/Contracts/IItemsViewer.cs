/*
 * Marks items as viewed in a viewable repository, for a given badge type.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IItemsViewer
    {
        Task SetItemsViewed(IViewableRepository repository, BadgeType badgeType);
    }
}
