using Android.OS;
using System.Collections.Generic;

namespace Dormevel.Mobile.Droid.Utils.Extentions
{
    public static class BundleConverter
    {
        /// <summary>
        /// Convert Android bundle to c# dictionary
        /// </summary>
        /// <param name="bundle"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetDictionaryFromBundle(this Bundle bundle)
        {
            // bundle must not be null. A bundle with no keys gives an empty dictionary.
            var keys = bundle.KeySet();
            var data = new Dictionary<string, string>();
            foreach (var key in keys)
            {
                var value = bundle.Get(key);
                // A null value in the bundle is stored as null. Keys are
                // unique in a bundle, so Add never meets a duplicate.
                data.Add(key, value?.ToString());
            }
            return data;
        }
    }
}
