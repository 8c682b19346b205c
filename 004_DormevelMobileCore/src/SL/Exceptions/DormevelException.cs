using System;

namespace Dormevel.Mobile.Core.SL.Exceptions
{
	/// <summary>
	/// Common base for the service-layer errors. Callers can catch this to handle any of its
	/// subclasses in one place.
	/// </summary>
	public class DormevelException : Exception
	{
		public DormevelException()
		{

		}

		public DormevelException(string message) : base(message)
		{
		}

		public DormevelException(string message, Exception inner) : base(message, inner)
		{
		}
	}

	/// <summary>
	/// Sealed, so connectivity loss cannot be subdivided further. Catch it before DormevelException
	/// when it needs its own handling.
	/// </summary>
	public sealed class DormevelNoConnectionException : DormevelException
	{
		public DormevelNoConnectionException() { }

		public DormevelNoConnectionException(string message) : base(message) { }

		public DormevelNoConnectionException(string message, Exception inner) : base(message, inner) { }
	}

	/// <summary>
	/// Sealed, like DormevelNoConnectionException. Catch it ahead of the base type.
	/// </summary>
	public sealed class DormevelNotFoundException : DormevelException
	{
		public DormevelNotFoundException() { }

		public DormevelNotFoundException(string message) : base(message) { }

		public DormevelNotFoundException(string message, Exception inner) : base(message, inner) { }
	}



	/// <summary>
	/// Derives from Exception, not DormevelException, so a catch on the base type will not see an
	/// expired search.
	/// </summary>
	public class DormevelSearchExpiredException : Exception
	{
		public DormevelSearchExpiredException()
		{
		}

		public DormevelSearchExpiredException(string message) : base(message)
		{
		}

		public DormevelSearchExpiredException(string message, Exception inner) : base(message, inner)
		{
		}
	}


	/// <summary>
	/// Because this derives from DormevelException, a catch on the base type also absorbs it.
	/// </summary>
	public class DormevelUnexpectedServerException : DormevelException
	{
		public DormevelUnexpectedServerException()
		{
		}

		public DormevelUnexpectedServerException(string message) : base(message)
		{
		}

		public DormevelUnexpectedServerException(string message, Exception inner) : base(message, inner)
		{
		}
	}

	/// <summary>
	/// Derives from Exception directly and sits outside the DormevelException hierarchy, so a catch
	/// on the base type misses it.
	/// </summary>
	public class NetworkException : Exception
	{
		public NetworkException()
		{
		}

		public NetworkException(string message) : base(message)
		{
		}

		public NetworkException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
