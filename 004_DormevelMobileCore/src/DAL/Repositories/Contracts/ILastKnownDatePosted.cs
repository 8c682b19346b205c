/*
 * Exposes one method returning the last known posting date; the feed and past-search repositories
 * extend it.
 */
using System;

namespace Dormevel.Mobile.Core.DAL.Repositories.Contracts
{
    public interface ILastKnownDatePosted
    {
        DateTime GetLastKnownDatePosted();
    }
}
