using System;

namespace Dormevel.Mobile.Core.Utils.Extentions.Monads
{
	public static class MaybeObjects
	{
		/// <summary>
		/// Applies supplied action to an object if object is not NULL, otherwise nothing happens.
		/// Object itself is being returned at the end, so you can continue modify it or chain methods.
		/// As opposite to FSharp original implementation, object itself casnnot be reassigned.
		/// </summary>
		public static TSource Do<TSource>(this TSource source, Action<TSource> action)
			where TSource : class
		{
			if (source != null)
			{
				action(source);
			}
			return source;
		}

		/// <summary>
		/// Applies supplied action to an object if object is not NULL, then return value of an action itself is returned,
		/// otherwise default value is returned. `TResult` is autobound.
		/// </summary>
		public static TResult Mo<TSource, TResult>(
			this TSource source,
			Func<TSource, TResult> action,
			TResult defaultValue = default(TResult))
			where TSource : class
		{
			if (source != null)
			{
				var result = action(source);
				// For bool results the action's value is returned as is, so a false result is not
				// replaced by defaultValue.
				if (typeof(TResult) == typeof(bool))
				{
					return result;
				}
				else
				{
					// Any result equal to default (null, 0) is replaced by defaultValue, so a real
					// zero cannot be returned unless it is also the default.
					return Equals(result, default(TResult))
						? defaultValue
						: result;
				}
			}

			return defaultValue;
		}

		/// <summary>
		/// If object is not NULL and it is matching predicate, object itself is returned,
		/// otherwise NULL is returned.
		/// </summary>
		public static TSource If<TSource>(this TSource source, Func<TSource, bool> condition)
			where TSource : class
		{
			return source != null && condition(source)
				   ? source
				   : null;
		}

		/// <summary>
		/// If object is not NULL and it is NOT matching predicate, object itself is returned,
		/// otherwise NULL is returned.
		/// </summary>
		public static TSource IfNot<TSource>(this TSource source, Func<TSource, bool> condition)
			where TSource : class
		{
			return source != null && !condition(source)
				   ? source
				   : null;
		}

		/// <summary>
		/// If object is NULL, provides some predefined object instead.
		/// </summary>
		public static TInput Recover<TInput>(this TInput source, Func<TInput> action)
			where TInput : class
		{
			var result = source;
			// The action is only called when source is null, so a costly fallback is not built
			// needlessly.
			if (source == null)
			{
				result = action();
			}

			return result;
		}
	}
}
