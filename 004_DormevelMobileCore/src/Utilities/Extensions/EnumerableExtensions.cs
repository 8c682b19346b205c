using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Utilities.Extensions
{
    /// <summary>
    /// Extensions to IEnumerable and IEnumerable`T
    /// </summary>
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> DistinctBy<T, TIdentity>(this IEnumerable<T> source, Func<T, TIdentity> identitySelector)
        {
            // Keeps the first item for each identity, in source order, and compares identities
            // with object.Equals.
            return source.Distinct(By(identitySelector));
        }

        public static bool HasAny(this IEnumerable source)
        {
            if (source == null)
                return false;
            // Only the first element is checked, so an infinite or lazy source is not enumerated
            // in full. The enumerator is not disposed.
            return source.GetEnumerator().MoveNext();
        }

        public static bool HasFirst(this IList source)
        {
            // An empty list and a list whose first slot is null both give false.
            if (source == null || source.Count == 0 || source[0] == null)
                return false;
            return true;
        }

        /// <summary>
        /// Find index of item in array using a predicate search
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="predicate"></param>
        public static int IndexOf<T>(this IList<T> arr, Predicate<T> predicate)
        {
            // A null list gives -1, the same result as finding no match.
            if (arr == null)
                return -1;
            var ret = -1;
            for (var i = 0; i < arr.Count; i++)
            {
                if (predicate(arr[i]))
                {
                    ret = i;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the maximum value in a generic sequence.
        /// </summary>
        /// <remarks>
        /// This overload uses the default comparer for T
        /// </remarks>
        /// <typeparam name="TSource">Type of the source sequence</typeparam>
        /// <typeparam name="TKey">Type of the projected element</typeparam>
        /// <param name="source">Sequence to enumerate</param>
        /// <param name="selector">Projection function</param>
        /// <returns>The maximum value in the sequence</returns>
        public static TSource MaxBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> selector)
        {
            return source.MaxBy(selector, Comparer<TKey>.Default);
        }

        /// <summary>
        /// Returns the maximum value in a generic sequence.
        /// </summary>
        /// <typeparam name="TSource">Type of the source sequence</typeparam>
        /// <typeparam name="TKey">Type of the projected element</typeparam>
        /// <param name="source">Sequence to enumerate</param>
        /// <param name="selector">Projection function</param>
        /// <param name="comparer">Comparer to use to compare projected values</param>
        /// <returns>The maximum value in the sequence</returns>
        public static TSource MaxBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> selector, IComparer<TKey> comparer)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (selector == null) throw new ArgumentNullException("selector");
            if (comparer == null) throw new ArgumentNullException("comparer");

            using (var sourceIterator = source.GetEnumerator())
            {
                if (!sourceIterator.MoveNext())
                {
                    throw new InvalidOperationException("Sequence contains no elements");
                }
                var max = sourceIterator.Current;
                var maxKey = selector(max);
                while (sourceIterator.MoveNext())
                {
                    var candidate = sourceIterator.Current;
                    var candidateProjected = selector(candidate);
                    // A strict comparison keeps the first of several equal maxima. For keys 3, 5,
                    // 5, the first 5 is returned.
                    if (comparer.Compare(candidateProjected, maxKey) > 0)
                    {
                        max = candidate;
                        maxKey = candidateProjected;
                    }
                }
                return max;
            }
        }

        /// <summary>
        /// Returns the minimum value in a generic sequence.
        /// </summary>
        /// <remarks>
        /// This overload uses the default comparer for TSource.
        /// </remarks>
        /// <typeparam name="TSource">Type of the source sequence</typeparam>
        /// <typeparam name="TKey">Type of the projected element</typeparam>
        /// <param name="source">Sequence to enumerate</param>
        /// <param name="selector">Projection function</param>
        /// <returns>The minimum value in the sequence</returns>
        public static TSource MinBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> selector)
        {
            return source.MinBy(selector, Comparer<TKey>.Default);
        }

        /// <summary>
        /// Returns the minimum value in a generic sequence.
        /// </summary>
        /// <typeparam name="TSource">Type of the source sequence</typeparam>
        /// <typeparam name="TKey">Type of the projected element</typeparam>
        /// <param name="source">Sequence to enumerate</param>
        /// <param name="selector">Projection function</param>
        /// <param name="comparer">Comparer to use to compare projected values</param>
        /// <returns>The minimum value in the sequence</returns>
        public static TSource MinBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> selector, IComparer<TKey> comparer)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (selector == null) throw new ArgumentNullException("selector");
            if (comparer == null) throw new ArgumentNullException("comparer");

            using (var sourceIterator = source.GetEnumerator())
            {
                if (!sourceIterator.MoveNext())
                {
                    throw new InvalidOperationException("Sequence contains no elements");
                }
                var min = sourceIterator.Current;
                var minKey = selector(min);
                while (sourceIterator.MoveNext())
                {
                    var candidate = sourceIterator.Current;
                    var candidateProjected = selector(candidate);
                    // A strict comparison keeps the first of several equal minima.
                    if (comparer.Compare(candidateProjected, minKey) < 0)
                    {
                        min = candidate;
                        minKey = candidateProjected;
                    }
                }
                return min;
            }
        }

        /// <summary>
        /// possibleMin and possibleMax act as seeds and should lie outside the data range.
        /// Otherwise they can be returned even though they are not in the source. An empty or null
        /// source gives null.
        /// </summary>
        public static Tuple<T, T> MinMax<T>(this IEnumerable<T> source, T possibleMin, T possibleMax) where T : IComparable<T>
        {
            if (!source.HasAny())
                return null;
            // min starts at the upper bound and max starts at the lower bound, so any real element
            // replaces them.
            var min = possibleMax;
            var max = possibleMin;
            foreach (var next in source)
            {
                if (next.CompareTo(min) < 0) min = next;
                if (next.CompareTo(max) > 0) max = next;
            }
            return Tuple.Create(min, max);
        }

        /// <summary>
        /// Returns the passed in IEnumerable or if it is null, returns
        /// an enumerable of the given type with no items.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="arr"></param>
        /// <returns></returns>
        public static IEnumerable<T> NullToEmpty<T>(this IEnumerable<T> arr)
        {
            return arr ?? Enumerable.Empty<T>();
        }

        /// <summary>
        /// Returns null instead of IEnumerable with zero elements.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="arr"></param>
        /// <returns></returns>
        public static IEnumerable<T> EmptyToNull<T>(this IEnumerable<T> arr)
        {
            // A null input also gives null, because HasAny treats null as empty.
            return arr.HasAny() ? arr : null;
        }

        /// <summary>
        /// Converts T to IEnumerable of T with one element or null if null
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static IEnumerable<T> CreateEnumerable<T>(this T obj) where T : class
        {
            // Null gives null, not an empty sequence. Use NullToEmpty downstream if an empty
            // sequence is needed.
            return obj != null
                ? new[] { obj }
                : null;
        }

        /// <summary>Enumerates through an untyped enumerator</summary>
        public static IEnumerable<T> ToEnumerable<T>(this IEnumerator enumerator)
        {
            // Each item is cast, so an element of another type throws InvalidCastException when it
            // is reached.
            while (enumerator.MoveNext())
            {
                yield return (T)enumerator.Current;
            }
        }

        public static IEnumerable<T> ToEnumerable<T>(this IEnumerator<T> enumerator)
        {
            while (enumerator.MoveNext())
            {
                yield return enumerator.Current;
            }
        }

        /// <summary>
        /// Computes the Cartesian product of an IEnumerable of IEnumerable.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sequences"></param>
        /// <returns></returns>
        public static IEnumerable<IEnumerable<T>> CartesianProduct<T>(this IEnumerable<IEnumerable<T>> sequences)
        {
            // Seeding with a single empty sequence makes no input sequences give one empty
            // product. Any empty input sequence gives no products at all. For example, {1,2} x {a}
            // gives {1,a},{2,a}.
            IEnumerable<IEnumerable<T>> emptyProduct = new[] { Enumerable.Empty<T>() };
            return sequences.Aggregate(
              emptyProduct,
              (accumulator, sequence) => from accseq in accumulator
                                         from item in sequence
                                         select accseq.Concat(new[] { item })
              );
        }

        /// <summary>
        /// K-combinations of the elements
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="elements"></param>
        /// <param name="k"></param>
        /// <returns></returns>
        public static IEnumerable<IEnumerable<T>> Combinations<T>(this IEnumerable<T> elements, int k)
        {
            // Picks each element and combines it with the (k-1)-combinations of the elements after
            // it, so order is kept and no set repeats. For example, {a,b,c} with k=2 gives ab, ac,
            // bc. The source is enumerated many times, and a k larger than the count gives
            // nothing.
            return k == 0 ? new[] { new T[0] } :
              elements.SelectMany((e, i) =>
                elements.Skip(i + 1).Combinations(k - 1).Select(c => (new[] { e }).Concat(c)));
        }

        static IEqualityComparer<TSource> By<TSource, TIdentity>(Func<TSource, TIdentity> identitySelector)
        {
            return new DelegateComparer<TSource, TIdentity>(identitySelector);
        }

        class DelegateComparer<T, TIdentity> : IEqualityComparer<T>
        {
            readonly Func<T, TIdentity> _identitySelector;

            public DelegateComparer(Func<T, TIdentity> identitySelector)
            {
                _identitySelector = identitySelector;
            }

            public bool Equals(T x, T y)
            {
                return object.Equals(_identitySelector(x), _identitySelector(y));
            }

            public int GetHashCode(T obj)
            {
                // A null identity hashes to 0, matching how Equals accepts it.
                var identity = _identitySelector(obj);
                return identity == null ? 0 : identity.GetHashCode();
            }
        }

        /// <summary>
        /// Traverse an IEnumerable
        /// Depth-first traversal
        /// NOTE: does not detect cyclic loops.
        /// </summary>
        public static IEnumerable<T> Traverse<T>(
          this IEnumerable<T> items,
          Func<T, IEnumerable<T>> childSelector)
        {
            // The stack reverses order, so the last root is yielded first, and likewise for
            // children within each level.
            var stack = new Stack<T>(items);
            while (stack.Any())
            {
                var next = stack.Pop();
                yield return next;
                foreach (var child in childSelector(next))
                    stack.Push(child);
            }
        }

        /// <summary>
        /// Returns one page of the source, or the whole source if the page
        /// size or page number is not given.
        /// </summary>
        /// <P>
        /// NOTE: This will call ToList which forces queryable or enumerable objects to enumerate.
        /// </P>
        /// <param name="source"></param>
        /// <param name="pageSize">number of rows per page</param>
        /// <param name="pageNumber">page number which the caller is requesting. starts with 1, not 0</param>
        /// <returns></returns>
        public static IEnumerable<T> GetPage<T>(this IEnumerable<T> source, int? pageSize, int? pageNumber, int? basePageSize = null)
        {
            // Return all if not specifying results
            if (pageSize == null || pageNumber == null) return source;
            // Otherwise return just one page of results
            if (basePageSize == null) basePageSize = pageSize;
            // Pages start at 1. basePageSize sets the offset and pageSize sets the count. For
            // example, a base of 10, a size of 5 and page 3 give items 20 to 24. Page 0 gives a
            // negative skip, which Skip treats as 0.
            return source.Skip((int)(basePageSize * (pageNumber - 1))).Take((int)pageSize).ToList();
        }

        /// <summary>
        /// Batch the enumerable into a partition of list with partition size
        /// of batchSize.
        ///
        /// If there are less elements in the last batch then it 
        /// will only have the partial free leftovers.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="batchSize"></param>
        /// <returns></returns>
        public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, int batchSize)
        {
            return new BatchHelper<T>(source, batchSize);
        }
        /// <summary>
        /// Streams the source once. hasMoreItems is shared between the outer loop and GetNextBatch,
        /// so each batch must be read in full before the next one starts. The ToList in
        /// GetEnumerator ensures this. A partitionSize of 0 or less never moves the enumerator
        /// forward, so the loop does not end.
        /// </summary>
        private sealed class BatchHelper<T> : IEnumerable<IEnumerable<T>>
        {
            private readonly IEnumerable<T> items;
            private readonly int partitionSize;
            private bool hasMoreItems = false;

            internal BatchHelper(IEnumerable<T> i, int ps)
            {
                items = i;
                partitionSize = ps;
            }

            public IEnumerator<IEnumerable<T>> GetEnumerator()
            {
                using (var enumerator = items.GetEnumerator())
                {
                    hasMoreItems = enumerator.MoveNext(); // move to the first item
                    while (hasMoreItems)
                        yield return GetNextBatch(enumerator).ToList();
                    // NOTE: WE MUST call .ToList() on GetNextBatch, otherwise deferred execution
                    // with the yield will screw up the enumerators!!!!!!!!!.
                }
            }

            private IEnumerable<T> GetNextBatch(IEnumerator<T> enumerator)
            {
                for (var i = 0; i < partitionSize; i++)
                {
                    // The enumerator is already on a valid item when this runs, so Current is
                    // yielded before MoveNext.
                    yield return enumerator.Current; // return the item in the enumerator
                    hasMoreItems = enumerator.MoveNext(); // move to the next item
                    if (!hasMoreItems)
                        yield break; // reached the end; break to not overrun the enumerator
                }
            }
            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

    }
}
