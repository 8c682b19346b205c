/*
 * Declares a logger with four levels, Debug, Info, Warning and Error, each with the same four
 * overloads: the caller given as a string or as an object, and a message with or without an
 * exception.
 */
using System;

namespace Dormevel.Mobile.Core.Utils.Logger.Contracts
{
	/// <summary>
	/// App log: the caller is a name, or an object whose type name is used.
	/// </summary>
	public interface ILogger
	{
		/// <summary>
		/// Only this overload makes the message optional; it defaults to null, so a caller name
		/// alone can be logged.
		/// </summary>
		void Debug(string caller, string message = null);
		void Debug(string caller, string message, Exception exception);
		void Debug(object caller, string message);
		void Debug(object caller, string message, Exception exception);

		void Info(string caller, string message);
		void Info(string caller, string message, Exception exception);
		void Info(object caller, string message);
		void Info(object caller, string message, Exception exception);

		void Warning(string caller, string message);
		void Warning(string caller, string message, Exception exception);
		void Warning(object caller, string message);
		void Warning(object caller, string message, Exception exception);

		void Error(string caller, string message);
		void Error(string caller, string message, Exception exception);
		void Error(object caller, string message);
		void Error(object caller, string message, Exception exception);
	}
}
