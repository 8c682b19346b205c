/*
 * Puts a string on the Android system clipboard as plain text through ClipboardUtils, with an
 * empty label and the application context.
 */
using Dormevel.Mobile.Core.Utils.Clipboard.Contracts;
using Dormevel.Mobile.Droid.AL.Utils;

namespace Dormevel.Mobile.Droid.Utils.Clipboard
{
    /// <summary>
    /// Clipboard 
    /// </summary>
    public class ClipboardHelper : IClipboard
    {
        /// <summary>
        /// Скопировать строку
        /// </summary>
        public void CopyString(string str)
        {
            ClipboardUtils.AddPlainText(Android.App.Application.Context, string.Empty, str);
        }
    }
}
