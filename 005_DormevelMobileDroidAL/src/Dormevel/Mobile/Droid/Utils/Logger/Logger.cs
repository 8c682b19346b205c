/*
 * Base ILogger for Android with overloads for each level that take either a string caller or an
 * object caller, each with and without an exception. The string-caller methods are virtual with
 * empty bodies here, so level output comes only from subclasses that override them; SetUserData is
 * the only method that writes anything itself, to the console. For Warning, Error and Fatal, the
 * object-caller overloads pass the runtime type name of caller to the string-caller overload, so
 * overrides receive it. The Debug and Info object-caller overloads are empty and not virtual, so
 * they never reach subclasses.
 */
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using System;

namespace Dormevel.Mobile.Droid.Utils.Logger
{
    public class Logger : ILogger
    {
        /// <summary>
        /// Read only by GetCaller, which returns it when the given caller string is null or empty.
        /// </summary>
        public string Caller { get; set; }

        public virtual void SetUserData(string key, string value)
        {
            Console.WriteLine($"[Logger] User Data: Key : {key}  Value : {value}");
        }

        #region Debug Methods

        public virtual void Debug(string caller, string message)
        {

        }

        public virtual void Debug(string caller, string message, Exception ex)
        {

        }

        public void Debug(object caller, string message)
        {

        }

        public void Debug(object caller, string message, Exception ex)
        {

        }

        #endregion Debug Methods

        #region Info Methods
        public virtual void Info(string caller, string message)
        {

        }

        public virtual void Info(string caller, string message, Exception ex)
        {

        }

        public void Info(object caller, string message)
        {

        }

        public void Info(object caller, string message, Exception ex)
        {

        }
        #endregion Info Methods

        #region Warning Methods
        public virtual void Warning(string caller, string message)
        {

        }

        public virtual void Warning(string caller, string message, Exception ex)
        {

        }

        public void Warning(object caller, string message)
        {
            // Passing this from any class logs under that class's simple name, without its
            // namespace; a null caller throws NullReferenceException at GetType.
            Warning(caller.GetType().Name, message);
        }

        public void Warning(object caller, string message, Exception ex)
        {
            Warning(caller.GetType().Name, message, ex);
        }
        #endregion

        #region Error Methods
        public virtual void Error(string caller, string message)
        {

        }

        public virtual void Error(string caller, string message, Exception ex)
        {

        }

        public void Error(object caller, string message)
        {
            Error(caller.GetType().Name, message);
        }

        public void Error(object caller, string message, Exception ex)
        {
            Error(caller.GetType().Name, message, ex);
        }
        #endregion

        #region Fatal Methods
        public virtual void Fatal(string caller, string message)
        {

        }

        public virtual void Fatal(string caller, string message, Exception ex)
        {

        }

        public void Fatal(object caller, string message)
        {
            Fatal(caller.GetType().Name, message);
        }

        public void Fatal(object caller, string message, Exception ex)
        {
            Fatal(caller.GetType().Name, message, ex);
        }
        #endregion

        private string GetCaller(string caller)
        {
            return !string.IsNullOrEmpty(caller) ? caller : Caller;
        }
    }
}
