using System;

namespace Dormevel.Mobile.Core.DAL.Entities.Common
{
    /// <summary>
    /// Metadata handler for entites. Denotes that an entity is not to be bound to a specific user.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class UserlessEntityAttribute : Attribute
    {
    }
}
