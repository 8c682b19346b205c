/*
 * Sends log messages to the Bugfender SDK on top of the base Logger. Info goes only to Bugfender,
 * as a debug-level call with an [INFO] tag. Warning, Error and Fatal first call the base method,
 * then Bugfender at warning or error level, with Fatal using the error call under a [FATAL] tag.
 * Debug only calls the base method and never reaches Bugfender. Each message is formatted as
 * [caller] message, and the exception's ToString is appended after a period when one is given.
 */
using Com.Bugfender.Sdk;
using System;

namespace Dormevel.Mobile.Droid.Utils.Logger
{
    class BugfenderLogger : Logger
    {
        public override void SetUserData(string key, string value)
        {
            // Stored as a device string in Bugfender; the base SetUserData console write is not
            // called.
            Bugfender.SetDeviceString(key, value);
        }

        public override void Debug(string caller, string message)
        {
            base.Debug(caller, message);
        }

        public override void Debug(string caller, string message, Exception ex)
        {
            base.Debug(caller, message, ex);
        }

        public override void Info(string caller, string message)
        {
            Bugfender.D("[INFO]", $"[{caller}] {message}");
        }

        public override void Info(string caller, string message, Exception ex)
        {
            Bugfender.D("[INFO]", $"[{caller}] {message}. Exception: {ex}");
        }

        public override void Warning(string caller, string message)
        {
            base.Warning(caller, message);
            Bugfender.W("[WARNING]", $"[{caller}] {message}");
        }

        public override void Warning(string caller, string message, Exception ex)
        {
            base.Warning(caller, message, ex);
            Bugfender.W("[WARNING]", $"[{caller}] {message}. Exception: {ex}");
        }

        public override void Error(string caller, string message)
        {
            base.Error(caller, message);
            Bugfender.E("[ERROR]", $"[{caller}] {message}");
        }

        public override void Error(string caller, string message, Exception ex)
        {
            base.Error(caller, message, ex);
            Bugfender.E("[ERROR]", $"[{caller}] {message}. Exception: {ex}");

        }

        public override void Fatal(string caller, string message)
        {
            base.Fatal(caller, message);
            Bugfender.E("[FATAL]", $"[{caller}] {message}");
        }

        public override void Fatal(string caller, string message, Exception ex)
        {
            base.Fatal(caller, message, ex);
            Bugfender.E("[FATAL]", $"[{caller}] {message}. Exception: {ex}");
        }
    }
}
