/*
 * Builds the database file path from the database name plus ".db", inside the app's Personal
 * folder.
 */
using System;
using System.IO;

namespace Dormevel.Mobile.Droid.DL.Managers
{
    public class DatabasePathManager
    {

        public static string GetDatabasePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                string.Format("{0}.db", Core.GlobalConstants.Database.Name));
        }
    }
}
