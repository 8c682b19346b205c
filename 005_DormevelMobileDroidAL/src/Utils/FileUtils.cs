/*
 * Static file helpers. They save, load and recursively delete by path, check for a regular file,
 * get the app data directory, and append text under /mnt/sdcard. They also write bytes to a
 * content URI, open a URI in a chooser and derive a display name. Most of them catch exceptions
 * and report failure as false, null or an empty string.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Provider;
using Uri = Android.Net.Uri;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public class FileUtils
    {
        public static bool SaveFile(string filename, byte[] content)
        {
            try
            {
                Java.IO.File file = new Java.IO.File(filename);
                // Missing parent directories are created first. FileMode.Create then truncates any
                // existing file.
                if (!file.ParentFile.Exists())
                {    
                    file.ParentFile.Mkdirs();
                }

                using (var outStream = new FileStream(filename, FileMode.Create))
                {
                    outStream.Write(content, 0, content.Length);
                    outStream.Flush();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static byte[] LoadFile(string filename)
        {
            try
            {
                // Any failure returns null, while an existing empty file returns an empty array.
                var data = System.IO.File.ReadAllBytes(filename);
                return data;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool DeleteFile(string filename)
        {
            var fileOrDirectory = new Java.IO.File(filename);
            // Children are deleted first because a non-empty directory cannot be deleted. A child
            // that fails to delete leaves the directory non-empty, so the final Delete returns
            // false.
            if (fileOrDirectory.IsDirectory && fileOrDirectory.List() != null)
            {
                foreach (var child in fileOrDirectory.List())
                {
                    DeleteFile($"{fileOrDirectory.AbsolutePath}/{child}");
                }
            }

            return fileOrDirectory.Delete();
        }

        public static bool IsFileExist(string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return false;
            }

            Java.IO.File file = new Java.IO.File(filename);
            // Returns false for directories as well as missing paths.
            return file.Exists() && file.IsFile;
        }


        public static string GetAppDirectory()
        {
            try
            {
                // Returns an empty string if the package lookup throws.
                return Application.Context.PackageManager
                    .GetPackageInfo(Application.Context.PackageName, 0).ApplicationInfo.DataDir;
            }
            catch
            {
                return string.Empty;
            }
        }

        public static bool AppendToFile(string filename, string contents)
        {
            try
            {
                // The filename is taken relative to /mnt/sdcard. Append mode creates the file if
                // it is missing.
                var path = System.IO.Path.Combine("/mnt/sdcard", filename);
                using (StreamWriter sw = new StreamWriter(new System.IO.FileStream(path, FileMode.Append)))
                {
                    sw.Write(contents);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static async Task<bool> SaveFileToUri(Uri uri, byte[] fileBytes)
        {
            var savedSuccessfully = false;

            // Returns false for a null stream or for null or empty bytes. Only
            // FileNotFoundException is caught, so other I/O errors propagate to the caller.
            try
            {
                using (var stream = Application.Context.ContentResolver.OpenOutputStream(uri))
                {
                    if (stream != null)
                    {
                        if (fileBytes?.Length > 0)
                        {
                            await stream.WriteAsync(fileBytes);
                            savedSuccessfully = true;
                        }
                    }
                }
            }
            catch (Java.IO.FileNotFoundException)
            {
                return false;
            }

            return savedSuccessfully;
        }

        public static void OpenFileBySystemIntent(Context context, Uri uri)
        {
            Intent intent = new Intent();
            intent.SetAction(Intent.ActionView);
            intent.SetData(uri);
            // The chosen app is granted read and write access to the URI.
            intent.AddFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission);
            context.StartActivity(Intent.CreateChooser(intent, "Open With:"));
        }
        public static string GetFileName(Activity activity, Uri uri)
        {
            string result = null;
            // For content URIs the provider's display name is queried. Otherwise, or if no row is
            // found, the last path segment is used, for example "report.pdf" from
            // "/docs/report.pdf".
            if (uri.Scheme.Equals("content"))
            {
                ICursor cursor = activity.ContentResolver.Query(uri, null, null, null, null);
                try
                {
                    if (cursor != null && cursor.MoveToFirst())
                    {
                        result = cursor.GetString(cursor.GetColumnIndex(OpenableColumns.DisplayName));
                    }
                }
                finally
                {
                    cursor?.Close();
                }
            }
            if (result == null)
            {
                result = uri.Path;
                var cut = result.LastIndexOf('/');
                if (cut != -1)
                {
                    result = result.Substring(cut + 1);
                }
            }

            return result;
        }
    }
}
