/*
 * Implements the database manager contract with entities kept in memory, using one list per
 * registered entity type inside a dictionary that InitializeDatabase and CleanDatabase rebuild as
 * empty. Every read and write method gets its list through GetContext and works on it with LINQ
 * and List operations. SetId gives ids to items inserted without one. Connection is a separate
 * in-memory SQLite database, and none of the list methods touch it, so SQL sent through it cannot
 * see the data held in the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.DAL.Entities.Deals;
using Dormevel.Mobile.Core.DAL.Entities.FavoriteItinerary;
using Dormevel.Mobile.Core.DAL.Entities.Feed;
using Dormevel.Mobile.Core.DAL.Entities.OrderNotes;
using Dormevel.Mobile.Core.DL.Managers.Contracts;
using SQLite;

namespace Dormevel.Mobile.Core.DL.Managers
{
    public sealed class InMemoryDatabaseManager : IDatabaseManager
    {
        /// <summary>
        /// Keys are entity types. Only the types added in InitializeDatabase have a list that keeps
        /// its contents.
        /// </summary>
        private Dictionary<Type, List<IEntity>> _memDB;

        public SQLiteConnection Connection { get; }

        public InMemoryDatabaseManager()
        {
            Connection = new SQLiteConnection(":memory:", true);

            InitializeDatabase();
        }

        /// <summary>
        /// Replaces the whole dictionary, so calling it again, either directly or through
        /// CleanDatabase, drops every stored entity.
        /// </summary>
        public void InitializeDatabase()
        {
            _memDB = new Dictionary<Type, List<IEntity>>();
            _memDB.Add(typeof(AirlineReviewEntity), new List<IEntity>());
            _memDB.Add(typeof(AirlineReviewFeedbackEntity), new List<IEntity>());
            _memDB.Add(typeof(OrderEntity), new List<IEntity>());
            _memDB.Add(typeof(PlaceCoverEntity), new List<IEntity>());
            _memDB.Add(typeof(SharedTripEntity), new List<IEntity>());
            _memDB.Add(typeof(WeatherEntity), new List<IEntity>());
            _memDB.Add(typeof(DepositEntity), new List<IEntity>());
            _memDB.Add(typeof(ContentEntity), new List<IEntity>());
            _memDB.Add(typeof(CalendarEventFlightEntity), new List<IEntity>());
            _memDB.Add(typeof(AirlineReviewPhotoEntity), new List<IEntity>());
            _memDB.Add(typeof(BadgeEntity), new List<IEntity>());
            _memDB.Add(typeof(AirPastSearchEntity), new List<IEntity>());
            _memDB.Add(typeof(OrderNoteEntity), new List<IEntity>());
            _memDB.Add(typeof(AttachmentEntity), new List<IEntity>());
            _memDB.Add(typeof(TutorialEntity), new List<IEntity>());
            _memDB.Add(typeof(OneShotActionEntity), new List<IEntity>());
            _memDB.Add(typeof(FavoriteItineraryEntity), new List<IEntity>());
            _memDB.Add(typeof(FeedItemEntity), new List<IEntity>());
            _memDB.Add(typeof(CurrencyConversionRatesEntity), new List<IEntity>());
        }

        public void CleanDatabase()
        {
            InitializeDatabase();
        }

        /// <summary>
        /// Replaces the type's contents with the given items as they are. Their ids are neither
        /// assigned nor checked.
        /// </summary>
        public void PredefineDatabase<T>(IEnumerable<T> defaultItems) where T : class, IEntity, new()
        {
            GetContext<T>().Clear();
            GetContext<T>().AddRange(defaultItems);
        }

        public IEnumerable<T> All<T>() where T : class, IEntity, new()
        {
            // Returns a copied array, so later changes to the list do not change the result.
            return GetContext<T>().Select(a => a as T).ToArray();
        }

        public T Get<T>(long id) where T : class, IEntity, new()
        {
            return GetContext<T>().FirstOrDefault(m => m.Id == id) as T;
        }

        /// <summary>
        /// Does not check for an existing entry with the same id, so inserting the same item twice
        /// stores it twice.
        /// </summary>
        public long Insert<T>(T item) where T : class, IEntity, new()
        {
            var context = GetContext<T>();
            context.Add(item);

            // Must run after Add, because SetId only gives an id to an item found in the list.
            SetId(context, item);

            return item == null ? 0 : 1;
        }

        public int Insert<T>(IEnumerable<T> items) where T : class, IEntity, new()
        {
            var arrayItems = items as T[] ?? items.ToArray();

            var context = GetContext<T>();
            context.AddRange(arrayItems as IEnumerable<IEntity>);

            // Ids follow the highest stored id: with ids up to 3 stored, two new items without ids
            // get 4 and 5.
            arrayItems.ToList().ForEach(x => SetId(context, x)); ;

            return arrayItems == null ? 0 : arrayItems.ToArray().Length;
        }

        /// <summary>
        /// Replaces the stored entity that has the same id and moves the new one to the end of the
        /// list. When no entity has that id, nothing is stored, but 1 is still returned.
        /// </summary>
        public long Update<T>(T item) where T : class, IEntity, new()
        {
            var oldItem = GetContext<T>().FirstOrDefault(m => m.Id == item.Id);

            if (oldItem != null)
            {
                _memDB[typeof(T)].RemoveAll(m => m.Id == item.Id);
                _memDB[typeof(T)].Add(item);
            }

            return item == null ? 0 : 1;
        }

        /// <summary>
        /// Unlike Update, this adds every given item even if no item with its id was stored, so it
        /// can also insert. It returns the number of items passed in.
        /// </summary>
        public int UpdateAll<T>(IEnumerable<T> items) where T : class, IEntity, new()
        {
            var itemsArray = items as T[] ?? items.ToArray();

            foreach (var item in itemsArray)
            {
                GetContext<T>().RemoveAll(m => m.Id == item.Id);
            }

            GetContext<T>().AddRange(itemsArray);

            return itemsArray == null ? 0 : itemsArray.ToArray().Length;
        }

        /// <summary>
        /// The count comes from comparing the list size before and after removal. For example, two
        /// stored entities with id 7 give 2.
        /// </summary>
        public long Delete<T>(long id) where T : class, IEntity, new()
        {
            var entities = GetContext<T>();
            var oldCount = entities.Count;

            entities.RemoveAll(m => m.Id == id);

            return oldCount - entities.Count;
        }

        public int Delete<T>() where T : class, IEntity, new()
        {
            var oldCount = GetContext<T>().Count;
            GetContext<T>().Clear();
            return oldCount;
        }

        /// <summary>
        /// The count returned is the number of items passed in, whether or not each one was stored.
        /// </summary>
        public int Delete<T>(IEnumerable<T> items) where T : class, IEntity, new()
        {
            var itemsArray = items as T[] ?? items.ToArray();

            foreach (var item in itemsArray)
            {
                GetContext<T>().RemoveAll(m => m.Id == item.Id);
            }

            return itemsArray == null ? 0 : itemsArray.ToArray().Length;
        }

        /// <summary>
        /// The expression is compiled inside the predicate, once for each stored entity, and the
        /// result is the number of entities removed.
        /// </summary>
        public int DeleteWhere<T>(System.Linq.Expressions.Expression<Func<T, bool>> expression) where T : class, IEntity, new()
        {
            var entities = GetContext<T>();
            var oldCount = entities.Count;

            entities.RemoveAll(x =>
            {
                return expression.Compile().Invoke(x as T);
            });

            return oldCount - entities.Count;
        }

        /// <summary>
        /// Filters the whole list with no user scoping, so it behaves the same as WhereUserless.
        /// </summary>
        public IEnumerable<T> Where<T>(Func<T, bool> predicate) where T : class, IEntity, new()
        {
            return GetContext<T>().Select(o => o as T).Where(predicate).ToArray();
        }

        public IEnumerable<T> WhereUserless<T>(Func<T, bool> predicate) where T : class, IEntity, new()
        {
            return GetContext<T>().Select(o => o as T).Where(predicate).ToArray();
        }

        public T FirstOrDefault<T>(Func<T, bool> predicate) where T : class, IEntity, new()
        {
            return GetContext<T>().Select(o => o as T).FirstOrDefault(predicate);
        }

        public bool Any<T>(Func<T, bool> predicate) where T : class, IEntity, new()
        {
            return GetContext<T>().Select(o => o as T).Any(predicate);
        }

        private void SetId(List<IEntity> context, IEntity entity)
        {
            var index = context.IndexOf(entity);

            // Existing positive ids are kept; a new id is one above the highest stored id.
            if (index < 0 || entity.Id > 0)
            {
                return;
            }

            // Entities without a positive id count as 0 in the maximum. With stored ids 2 and 5
            // plus the new item at 0, the new id is 6. With only the new item in the list, it is
            // 1.
            entity.Id = context.Where(e => e != null).Max(e => e.Id > 0 ? e.Id : 0) + 1;
        }

        /// <summary>
        /// An unregistered type gets a new empty list on each call, so items added to it are not
        /// kept and reads of it return nothing.
        /// </summary>
        private List<IEntity> GetContext<T>() where T : IEntity
        {
            return _memDB.ContainsKey(typeof(T)) ? _memDB[typeof(T)] : new List<IEntity>();
        }

        public string TryToGetCurrentUserId<T>()
        {
            throw new NotImplementedException();
        }
    }
}
