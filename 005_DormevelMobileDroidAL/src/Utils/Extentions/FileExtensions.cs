/*
 * Treats the text after the last '.' in the URL as the extension and looks up its MIME type with
 * Android's MimeTypeMap. For example, "docs/file.pdf" gives "pdf". An unknown extension returns
 * null.
 */
using System;
using Android.App;
using Android.Webkit;
using AndroidX.Core.Content;

namespace Dormevel.Mobile.Droid.AL.Utils.Extentions
{
    public static class FileExtensions
    {
        public static string GetMimeType(this string url)
        {
            var urlParts = url.Split('.');
            var extension = urlParts[urlParts.Length - 1];

            string type = null;
            if (extension != null)
                type = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension);
            return type;
        }
    }
}
