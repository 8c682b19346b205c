/*
 * Gives an entity a read-only external ID of type T.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public interface IEntityWithExternalId<T>
    {
        T ExternalId { get; }
    }
}
