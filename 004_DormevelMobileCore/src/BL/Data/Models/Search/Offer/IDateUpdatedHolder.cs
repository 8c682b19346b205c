/*
 * Contract for any object that carries a settable last-updated timestamp.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public interface IDateUpdatedHolder
    {
        DateTime DateUpdated { get; set; }
    }
}
