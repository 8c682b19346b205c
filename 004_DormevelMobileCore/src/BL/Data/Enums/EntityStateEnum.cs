/*
 * Marks an entity as unchanged, inserted, updated or deleted.
 */
namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    public enum EntityStateEnum
    {
        None,

        Inserted,

        Updated,

        Deleted
    }
}
