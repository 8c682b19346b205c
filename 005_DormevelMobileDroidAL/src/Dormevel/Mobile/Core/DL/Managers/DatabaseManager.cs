/*
 * Stores and reads app data in one SQLite database through sqlite-net, scoping rows to the
 * signed-in user by stamping and filtering on UserId. The constructor creates every table before
 * anything else runs. Each read or write first asks TryToGetCurrentUserId for the owner id, then
 * does its work under a process-wide lock. Most single-statement operations retry when SQLite
 * reports Busy and rethrow any other failure after logging it. Entity types marked UserlessEntity
 * get a fixed owner id, so they keep working while nobody is signed in.
 */
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Entities.Cache;
using Dormevel.Mobile.Core.DAL.Entities.Common;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.DAL.Entities.Deals;
using Dormevel.Mobile.Core.DAL.Entities.Feed;
using Dormevel.Mobile.Core.DAL.Entities.FavoriteItinerary;
using Dormevel.Mobile.Core.DAL.Entities.OrderNotes;
using Dormevel.Mobile.Core.DL.Managers.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.DL.Managers
{
    public class DatabaseManager : IDatabaseManager
    {
        /// <summary>
        /// Static, so every DatabaseManager instance in the process is serialized on this one lock,
        /// not just the calls on a single instance.
        /// </summary>
        private static readonly object _locker = new object();

        private readonly SQLiteConnection _dbConnection; 
        private readonly IAuthenticationManager _authManager;
        private readonly ILogger _log;

        /// <summary>
        /// Exposes the raw connection. Work done through it bypasses both _locker and the UserId
        /// scoping applied by the methods below.
        /// </summary>
        public SQLiteConnection Connection => _dbConnection;

        public DatabaseManager(SQLiteConnection dbConnection, IAuthenticationManager authManager, ILogger log)
        {
            _dbConnection = dbConnection;
            _authManager = authManager;           
            _log = log;

            // Tables are created inside the constructor. Construction therefore blocks while
            // creation is retried, and it throws if creation still fails on the third attempt.
            InitializeDatabase();
        }

        /// <summary>
        /// Runs the whole CreateTable sequence again from the first table on each attempt. This
        /// relies on sqlite-net's CreateTable leaving tables that already exist in place.
        /// </summary>
        public void InitializeDatabase()
        {
            CreateFlags tableFlag = CreateFlags.ImplicitPK | CreateFlags.AutoIncPK;
            // Allows three attempts in all. A trace: the first failure takes this from 3 to 2 and
            // waits 300 ms, the second takes it to 1 and waits again, and the third takes it to 0
            // and rethrows.
            int retryPrompts = 3;

            while (true)
            {
                try
                {
                    CreateTable<AirlineReviewEntity>(tableFlag);
                    CreateTable<AirlineReviewFeedbackEntity>(tableFlag);
                    CreateTable<OrderEntity>(tableFlag);
                    CreateTable<PlaceCoverEntity>(tableFlag);
                    CreateTable<SharedTripEntity>(tableFlag);
                    CreateTable<WeatherEntity>(tableFlag);
                    CreateTable<DepositEntity>(tableFlag);
                    CreateTable<ContentEntity>(tableFlag);
                    CreateTable<CalendarEventFlightEntity>(tableFlag);
                    CreateTable<AirlineReviewPhotoEntity>(tableFlag);
                    CreateTable<TutorialEntity>(tableFlag);
                    CreateTable<CarrierUriEntity>(tableFlag);
                    CreateTable<AirPastSearchEntity>(tableFlag);
                    CreateTable<FeedItemEntity>(tableFlag);
                    CreateTable<BadgeEntity>(tableFlag);
                    CreateTable<LocationSuggestionEntity>(tableFlag);
                    CreateTable<OneShotActionEntity>(tableFlag);
                    CreateTable<LightSearchResultsCacheEntity>(tableFlag);
                    CreateTable<PricePredictCacheEntity>(tableFlag);
                    CreateTable<OfferDetailsCacheEntity>(tableFlag);
                    CreateTable<FavoriteItineraryDetailsCacheEntity>(tableFlag);
                    CreateTable<CurrencyConversionRatesEntity>(tableFlag);
                    CreateTable<OfferShownWarningsEntity>(tableFlag);
                    CreateTable<LegDetailsCacheEntity>(tableFlag);
                    CreateTable<OrderNoteEntity>(tableFlag);
                    CreateTable<AttachmentEntity>(tableFlag);
                    CreateTable<RecentLocationEntity>(tableFlag);
                    CreateTable<FavoriteItineraryEntity>(tableFlag);
                    CreateTable<LocationCityEntity>(tableFlag);

                    break;
                }
                catch (Exception ex)
                {
                    // At this point ex is normally the DormevelException built by CreateTable, so
                    // the log names the table type that failed.
                    _log.Error("InitializeDatabase", ex.Message, ex);
                    retryPrompts--;
                    
                    if (retryPrompts <= 0)
                    {
                        throw;
                    }

                    // Blocks the calling thread synchronously between attempts.
                    Task.Delay(300).Wait();
                }
            }           
        }

        /// <summary>
        /// Removes the rows of every user, because DeleteAll applies no UserId filter, and it runs
        /// without taking _locker. Some created tables are not listed here and keep their rows, for
        /// example TutorialEntity, RecentLocationEntity and FavoriteItineraryEntity.
        /// </summary>
        public void CleanDatabase()
        {
            _dbConnection.DeleteAll<AirlineReviewEntity>();
            _dbConnection.DeleteAll<AirlineReviewFeedbackEntity>();
            _dbConnection.DeleteAll<OrderEntity>();
            _dbConnection.DeleteAll<PlaceCoverEntity>();
            _dbConnection.DeleteAll<SharedTripEntity>();
            _dbConnection.DeleteAll<WeatherEntity>();
            _dbConnection.DeleteAll<DepositEntity>();
            _dbConnection.DeleteAll<ContentEntity>();
            _dbConnection.DeleteAll<CarrierUriEntity>();
            _dbConnection.DeleteAll<AirPastSearchEntity>();
            _dbConnection.DeleteAll<FeedItemEntity>();
            _dbConnection.DeleteAll<BadgeEntity>();
            _dbConnection.DeleteAll<LocationSuggestionEntity>();
            _dbConnection.DeleteAll<OneShotActionEntity>();
            _dbConnection.DeleteAll<LightSearchResultsCacheEntity>();
            _dbConnection.DeleteAll<PricePredictCacheEntity>();
            _dbConnection.DeleteAll<OfferDetailsCacheEntity>();
            _dbConnection.DeleteAll<OfferShownWarningsEntity>();
            _dbConnection.DeleteAll<LegDetailsCacheEntity>();
            _dbConnection.DeleteAll<CalendarEventFlightEntity>();
            _dbConnection.DeleteAll<OrderNoteEntity>();
            _dbConnection.DeleteAll<AttachmentEntity>();
            _dbConnection.DeleteAll<LocationCityEntity>();
        }

        /// <summary>
        /// Returns an empty array rather than null when there is no user, so callers can enumerate
        /// the result without a null check.
        /// </summary>
        public IEnumerable<T> All<T>() where T : class, IEntity, new()
        {
            string userId = TryToGetCurrentUserId<T>();

            //user logout
            if (string.IsNullOrEmpty(userId))
            {
                return new T[0];
            }

            lock (_locker)
            {
                bool retryAction;

                do
                {
                    retryAction = false;
                    try
                    {
                        // The UserId comparison is a lambda given to sqlite-net's TableQuery, so
                        // it becomes part of the SQL query. ToArray runs that query while the lock
                        // is still held.
                        return _dbConnection.Table<T>().Where(o => o.UserId == userId).ToArray();
                    }
                    catch (SQLiteException ex)
                    {
                        // On Busy the loop repeats at once, with no delay and no attempt limit,
                        // for as long as SQLite keeps reporting Busy, and the lock stays held
                        // throughout. Any other SQLite error is logged and rethrown.
                        if (ex.Result == SQLite3.Result.Busy)
                        {
                            retryAction = true;
                            _log.Debug(nameof(All), "Database is busy, retry...");
                        }
                        else
                        {
                            _log.Error(nameof(All), ex.Message, ex);
                            throw;
                        }
                    }
                } while (retryAction);

                return new T[0];
            }
     
        }
    
        /// <summary>
        /// Two results mean "nothing". After a logout the method returns a fresh new T(), not null.
        /// When there is a user but no row with this id belongs to that user, FirstOrDefault
        /// returns null. Callers have to handle both.
        /// </summary>
        public T Get<T>(long id) where T : class, IEntity, new()
        {        
            string userId = TryToGetCurrentUserId<T>();

            //user logout
            if (String.IsNullOrEmpty(userId))
            {
                return new T();
            }

            lock (_locker)
            {
                bool retryAction;

                do
                {
                    retryAction = false;
                    try
                    {
                        return _dbConnection.Table<T>().FirstOrDefault(p => p.Id == id && p.UserId == userId);
                    }
                    catch (SQLiteException ex)
                    {
                        if (ex.Result == SQLite3.Result.Busy)
                        {
                            retryAction = true;
                            _log.Debug(nameof(Get) + "(id)", "Database is busy, retry...");
                        }
                        else
                        {
                            _log.Error(nameof(Get) + "(id)", ex.Message, ex);
                            throw;
                        }
                    }
                } while (retryAction);

                return new T();
            }            
        }

        /// <summary>
        /// Overwrites item.UserId with the current owner, so any owner already set on the object is
        /// replaced. The result is whatever sqlite-net's Insert returns, or -1 when there is no
        /// user.
        /// </summary>
        public long Insert<T>(T item) where T : class, IEntity, new()
        {
            string userId = TryToGetCurrentUserId<T>();

            //user logout
            if (String.IsNullOrEmpty(userId))
            {
                return -1;
            }

            lock (_locker)
            {
                bool retryAction;

                do
                {
                    retryAction = false;
                    try
                    {
                        // The stamp is inside the try, so it is applied again on every Busy retry.
                        // This is harmless because it writes the same value each time.
                        item.UserId = userId;
                        return _dbConnection.Insert(item);
                    }
                    catch (SQLiteException ex)
                    {
                        if (ex.Result == SQLite3.Result.Busy)
                        {
                            retryAction = true;
                            _log.Debug(nameof(Insert) + "(T)", "Database is busy, retry...");
                        }
                        else
                        {
                            _log.Error(nameof(Insert) + "(T)", ex.Message, ex);
                            throw;
                        }
                    }
                } while (retryAction);

                return -1;
            }            
        }

        /// <summary>
        /// Unlike the single-item overload, this has no Busy retry, so a Busy error from InsertAll
        /// reaches the caller.
        /// </summary>
        public int Insert<T>(IEnumerable<T> items) where T : class, IEntity, new()
        {
            string userId = TryToGetCurrentUserId<T>();

            //user logout
            if (String.IsNullOrEmpty(userId))
            {
                return -1;
            }

            // Every item is stamped before the lock is taken. Items are enumerated again by
            // InsertAll, so the sequence is materialized first.
            items = items.ToList();
            foreach (T item in items)
            {
                item.UserId = userId;
            }

            lock (_locker)
            {                
                return _dbConnection.InsertAll(items);
            }
        }

        /// <summary>
        /// Returns the item's own Id rather than the number of rows changed, so a row that does not
        /// exist yet still yields its Id. Returns -1 when there is no user.
        /// </summary>
        public long Update<T>(T item) where T : class, IEntity, new()
        {
            string userId = TryToGetCurrentUserId<T>();

            //user logout
            if (String.IsNullOrEmpty(userId))
            {
                return -1;
            }

            lock (_locker)
            {
                bool retryAction;

                do
                {
                    retryAction = false;
                    try
                    {
                        item.UserId = userId;
                        _dbConnection.Update(item);
                        return item.Id;
                    }
                    catch (SQLiteException ex)
                    {
                        if (ex.Result == SQLite3.Result.Busy)
                        {
                            retryAction = true;
                            _log.Debug("DatabaseManager.Update(T)", "Database is busy, retry...");
                        }
                        else
                        {
                            _log.Error("DatabaseManager.Update(T)", ex.Message, ex);
                            throw;
                        }
                    }
                } while (retryAction);

                return -1;
            }
        }

        /// <summary>
        /// Stamps every item before locking, the same way the batch insert does. The retry wraps
        /// the whole UpdateAll call.
        /// </summary>
        public int UpdateAll<T>(IEnumerable<T> items) where T : class, IEntity, new()
        {
            string userId = TryToGetCurrentUserId<T>();

            //user logout
            if (String.IsNullOrEmpty(userId))
            {
                return -1;
            }

            items = items.ToList();
            foreach (T item in items)
            {
                item.UserId = userId;
            }

            lock (_locker)
            {
                bool retryAction;

                do
                {
                    retryAction = false;
                    try
                    {
                        return _dbConnection.UpdateAll(items);
                    }
                    catch (SQLiteException ex)
                    {
                        if (ex.Result == SQLite3.Result.Busy)
                        {
                            retryAction = true;
                            _log.Debug(nameof(UpdateAll) + "(IEnumerable<T>)", "Database is busy, retry...");
                        }
                        else
                        {
                            _log.Error(nameof(UpdateAll) + "(IEnumerable<T>)", ex.Message, ex);
                            throw;
                        }
                    }
                } while (retryAction);

                return -1;
            }
        }

        /// <summary>
        /// Calls Get while already holding _locker. C# lock is re-entrant for the same thread, so
        /// this does not deadlock. Because Get already filters by owner, a row that belongs to
        /// another user comes back null here and 0 is returned.
        /// </summary>
        public long Delete<T>(long id) where T : class, IEntity, new()
        {
            lock (_locker)
            {
                var i = Get<T>(id);
                if (i == null) return 0;
                return _dbConnection.Delete(i);
            }
        }

        /// <summary>
        /// Deletes only items whose UserId matches the current owner and counts only those. For
        /// example, with three items of which two match, two rows are deleted and 2 is returned.
        /// Returns -1 when there is no user or the sequence is null.
        /// </summary>
        public int Delete<T>(IEnumerable<T> items) where T : class, IEntity, new()
        {
            string userId = TryToGetCurrentUserId<T>();

            //user logout
            if (String.IsNullOrEmpty(userId))
            {
                return -1;
            }

            if (items == null) return -1;

            lock (_locker)
            {
                int count = 0;
                // The transaction makes the batch all-or-nothing. If any delete throws, the
                // rollback undoes the deletes already made in this call, and the exception is
                // rethrown.
                _dbConnection.BeginTransaction();

                try
                {
                    foreach (var item in items)
                    {
                        if (item.UserId == userId)
                        {
                            _dbConnection.Delete(item);
                            count++;
                        }
                    }

                    _dbConnection.Commit();
                    return count;
                }
                catch (Exception ex)
                {
                    _log.Error("DatabaseManager.Delete(IEnumerable<T>)", ex.Message, ex);
                    _dbConnection.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Empties the table for every user, because no UserId filter is applied.
        /// </summary>
        public int Delete<T>() where T : class, IEntity, new()
        {
            lock (_locker)
            {
                return _dbConnection.DeleteAll<T>();
            }
        }

        /// <summary>
        /// Not scoped to the current user: the expression alone decides which rows go. sqlite-net
        /// has to translate the expression to SQL, so it may use only members and operations that
        /// sqlite-net can translate.
        /// </summary>
        public int DeleteWhere<T>(Expression<Func<T, bool>> expression) where T : class, IEntity, new()
        {
            lock (_locker)
            {
                return _dbConnection.Table<T>().Delete(expression);
            }
        }

        /// <summary>
        /// The owner filter runs in SQL, but predicate is a Func rather than an Expression, so it
        /// is applied in memory to each loaded row. This method skips the logout check and filters
        /// on whatever id TryToGetCurrentUserId returns.
        /// </summary>
        public IEnumerable<T> Where<T>(Func<T, bool> predicate) where T : class, IEntity, new()
        {
            string userId = TryToGetCurrentUserId<T>();

            lock (_locker)
            {
                return _dbConnection.Table<T>().Where(o => o.UserId == userId).Where(predicate).ToList();
            }         
        }

        public T FirstOrDefault<T>(Func<T, bool> predicate) where T : class, IEntity, new()
        {
            string userId = TryToGetCurrentUserId<T>();

            lock (_locker)
            {
                // Rows are read until predicate first matches. Null is returned when no row of
                // this owner matches.
                return _dbConnection.Table<T>().Where(o => o.UserId == userId).FirstOrDefault(predicate);
            }
        }

        public bool Any<T>(Func<T, bool> predicate) where T : class, IEntity, new()
        {
            string userId = TryToGetCurrentUserId<T>();

            lock (_locker)
            {
                // Stops at the first matching row. Like the two methods above, it has no logout
                // check.
                return _dbConnection.Table<T>().Where(o => o.UserId == userId).Any(predicate);
            }      
        }
   
        public string TryToGetCurrentUserId<T>()
        {
            // The attribute lookup passes inherit = true, so a subclass of a type marked
            // UserlessEntity is also userless.
            bool isUserlessEntity = typeof(T).GetCustomAttributes(typeof(UserlessEntityAttribute), true).FirstOrDefault() is UserlessEntityAttribute;
            if (isUserlessEntity) return GlobalConstants.Database.UserlessEntityUserID;

            var userId = _authManager.GetUserId();
            if (string.IsNullOrEmpty(userId))
            {
                _log.Warning(nameof(TryToGetCurrentUserId), "User id cannot be retrieved");
                // The empty string is the logout signal. Most of the methods above test for it and
                // return their fallback value instead of touching the database.
                return String.Empty;
            }
            return userId;
        }

        private void CreateTable<T>(CreateFlags tableFlag)
        {
            try
            {
                // The null-conditional operator makes a null connection skip table creation
                // without raising an error.
                _dbConnection?.CreateTable<T>(tableFlag);
            }
            catch (Exception ex)
            {                
                // Replaces the failure with a DormevelException that names the entity type. This
                // is what InitializeDatabase logs and counts as a failed attempt.
                throw new DormevelException("Exception " + ex.Message + " catched during creation of table " + typeof(T).FullName);
            }
        }
    }
}
