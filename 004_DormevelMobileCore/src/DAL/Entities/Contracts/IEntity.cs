/*
 * Base stored-entity contract of a long Id and a UserId string, which IDatabaseManager's generic
 * methods require.
 */
namespace Dormevel.Mobile.Core.DAL.Entities.Contracts
{
    public interface IEntity
    {
        long Id { get; set; }
        string UserId { get; set; }
    }
}
