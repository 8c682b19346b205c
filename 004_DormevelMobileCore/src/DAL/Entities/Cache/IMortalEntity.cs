/*
 * Gives an entity a settable TimeToDie, the constraint IOutdatedDataCleaner requires.
 */
using System;

namespace Dormevel.Mobile.Core.DAL.Entities.Cache
{
    public interface IMortalEntity
    {
        DateTime TimeToDie { get; set; }
    }
}
