/*
 * Caches one updater per UpdateType, creating it from the factory the first time that type is
 * requested, and guards the dictionary with a reader-writer lock. Lookups take an upgradeable read
 * lock, so only one lookup runs at a time while enumeration readers may proceed; registration
 * upgrades to a write lock inside that lookup. Enumeration copies the values under a read lock and
 * yields from the copy, so the lock is not held while callers iterate.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;

namespace Dormevel.Mobile.Core.BL.Updater.Common
{
    public class UpdatersRegistry : IUpdatersRegistry
    {
        private readonly ReaderWriterLockSlim _rwLock;
        private readonly Dictionary<UpdateType, IUpdater> _updaters;
        private readonly IUpdaterFactory _updaterFactory;

        public UpdatersRegistry(IUpdaterFactory updaterFactory)
        {
            _rwLock = new ReaderWriterLockSlim();
            _updaterFactory = updaterFactory;
            _updaters = new Dictionary<UpdateType, IUpdater>();
        }

        /// <summary>
        ///     Finds updater of given type in registry.
        ///     If it is not exist then add it automatically
        /// </summary>
        /// <param name="updaterType">Type of updater </param>
        /// <returns>Updater or null if it is not exist</returns>
        public IUpdater FindUpdater(UpdateType updaterType)
        {
            // Holding the upgradeable lock across the check and the creation keeps two callers
            // from creating the same type twice; a second Add with that key would throw.
            _rwLock.EnterUpgradeableReadLock();
            try
            {
                var f = _updaters.TryGetValue(updaterType, out var updater);
                if (f)
                {
                    return updater;
                }

                return RegisterUpdater(updaterType);
            }
            finally
            {
                _rwLock.ExitUpgradeableReadLock();
            }
        }

        private IUpdater RegisterUpdater(UpdateType updaterType)
        {
            var updater = _updaterFactory.GetUpdater(updaterType);
            // A null from the factory is not stored, so the factory is asked again on the next
            // lookup of that type.
            if (updater != null)
            {
                // Entering the write lock while FindUpdater holds the upgradeable lock is allowed;
                // it waits for current readers to leave.
                _rwLock.EnterWriteLock();
                try
                {
                    _updaters.Add(updaterType, updater);
                }
                finally
                {
                    _rwLock.ExitWriteLock();
                }
            }
            return updater;
        }

        /// <summary>
        /// As an iterator, this takes its copy when iteration first begins, not when GetEnumerator
        /// is called, and updaters added afterwards are not seen.
        /// </summary>
        public IEnumerator<IUpdater> GetEnumerator()
        {
            _rwLock.EnterReadLock();
            IUpdater[] values;
            try
            {
                values = _updaters.Values.ToArray();
            }
            finally
            {
                _rwLock.ExitReadLock();
            }

            foreach (var updater in values)
            {
                yield return updater;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
