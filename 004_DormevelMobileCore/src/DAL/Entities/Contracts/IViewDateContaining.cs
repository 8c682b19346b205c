/*
 * Exposes a settable UTC view date, which IFeedExternalData inherits.
 */
using System;

namespace Dormevel.Mobile.Core.DAL.Entities.Contracts
{
    public interface IViewDateContaining
    {
        DateTime ViewDateUtc { get; set; }
    }
}
