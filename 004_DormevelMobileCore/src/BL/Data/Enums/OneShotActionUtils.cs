/*
 * Reads the version text attached to a OneShotActionType member through StartFromVersionAttribute,
 * using reflection on the enum field that has the member's name.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    /// <summary>
    /// Internal, so only this assembly can tag enum members with it. It holds the version as a
    /// plain string with no parsing.
    /// </summary>
    internal class StartFromVersionAttribute : Attribute
    {
        internal string Version { get; }

        internal StartFromVersionAttribute(string version)
        {
            Version = version;
        }
    }

    public static class OneShotActionUtils
    {
        /// <summary>
        /// Returns an empty string when no version can be found.
        /// </summary>
        public static string GetCurrentVersion(this OneShotActionType actionType)
        {
            string versionString = string.Empty;

            // The field is looked up by ToString. For a value that is not a named member, such as
            // (OneShotActionType)42, ToString gives "42", no field matches, and the result stays
            // empty.
            var fieldInfo = actionType.GetType().GetRuntimeField(actionType.ToString());
            if (fieldInfo != null)
            {
                // A named member without the attribute also leaves the result empty.
                if (fieldInfo.GetCustomAttributes(typeof(StartFromVersionAttribute), false).FirstOrDefault() is StartFromVersionAttribute attr)
                {
                    versionString = attr.Version;
                }
            }

            return versionString;
        }
    }
}
