/*
 * A Logger whose every override first calls the matching base method, then passes a line such as
 * [ERROR]: [caller] message to AddToLog, along with any exception. SetUserData passes a User Data
 * line in the same way. Because each override chains to base, anything the base Logger does for a
 * level still happens. The class is sealed, so these overrides are final.
 */
using System;

namespace Dormevel.Mobile.Droid.Utils.Logger
{
    public sealed class FileLogger : Logger
    {
        private readonly string _filename = "dormevel.log";

        public override void SetUserData(string key, string value)
        {
            base.SetUserData(key, value);
            // The line carries both key and value and follows the base console write.
            AddToLog($"User Data: Key : {key}  Value : {value}");
        }

        public override void Debug(string caller, string message)
        {
            base.Debug(caller, message);
            AddToLog($"[DEBUG]: [{caller}] {message}");
        }

        public override void Debug(string caller, string message, Exception ex)
        {
            base.Debug(caller, message, ex);
            // The exception overloads keep the same text and hand the exception to AddToLog as a
            // separate argument instead of putting it in the string.
            AddToLog($"[DEBUG]: [{caller}] {message}", ex);
        }

        public override void Info(string caller, string message)
        {
            base.Info(caller, message);
            AddToLog($"[INFO]: [{caller}] {message}");
        }

        public override void Info(string caller, string message, Exception ex)
        {
            base.Info(caller, message, ex);
            AddToLog($"[INFO]: [{caller}] {message}", ex);
        }

        public override void Warning(string caller, string message)
        {
            base.Warning(caller, message);
            AddToLog($"[WARNING]: [{caller}] {message}");
        }

        public override void Warning(string caller, string message, Exception ex)
        {
            base.Warning(caller, message, ex);
            AddToLog($"[WARNING]: [{caller}] {message}", ex);
        }

        public override void Error(string caller, string message)
        {
            base.Error(caller, message);
            AddToLog($"[ERROR]: [{caller}] {message}");
        }

        public override void Error(string caller, string message, Exception ex)
        {
            base.Error(caller, message, ex);
            AddToLog($"[ERROR]: [{caller}] {message}", ex);

        }

        public override void Fatal(string caller, string message)
        {
            base.Fatal(caller, message);
            AddToLog($"[FATAL]: [{caller}] {message}");
        }

        public override void Fatal(string caller, string message, Exception ex)
        {
            base.Fatal(caller, message, ex);
            AddToLog($"[FATAL]: [{caller}] {message}", ex);
        }

        private void AddToLog(string message, Exception exception = null)
        {
        }
    }
}
