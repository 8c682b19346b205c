using Android.App;
using Android.Content;
using System;
using Dormevel.Mobile.Droid.AL.Utils.Enums;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    /// <summary>
    /// Utilities provides static methods for work with Android resource items.
    /// </summary>
    public static class ResourceUtils
    {
        /// <summary>
        /// Get resource Id by it's name.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="name">The resource name.</param>
        /// <param name="type">The resource type.</param>
        /// <returns>Return a resource Id or (-1) if name is empty or resource not defined.</returns>
        public static int GetResourceIdByName(this Context context, string name, ResourceType type)
        {
            // Any failure, including an unsupported ResourceType, becomes -1 rather than an
            // exception.
            try
            {
                if (string.IsNullOrEmpty(name))
                {
                    return -1;
                }

                string typeStr;
                switch (type)
                {
                    case ResourceType.String:
                        typeStr = "string";
                        break;
                    case ResourceType.Drawable:
                        typeStr = "drawable";
                        break;
                    case ResourceType.Mipmap:
                        typeStr = "mipmap";
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // The name is lowercased with the current culture before lookup. GetIdentifier
                // returns 0 for an unknown name, not -1, so callers should treat values of 0 or
                // below as missing.
                return context.Resources.GetIdentifier(name.ToLower(), typeStr, context.PackageName);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Get weather icon resource Id by it's name.
        /// </summary>
        /// <param name="activity">The Activity.</param>
        /// <param name="name">The icon name (forecast.weather.icon).</param>
        /// <returns>Return (-1) if the icon name is empty, otherwise the resource Id or the Id of the placeholder icon if the icon is not defined.</returns>
        public static int GetWeatherIconIdByName(Activity activity, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return -1;
            }

            int resId = GetResourceIdByName(activity, $"ic_weather_{name.ToLower()}", ResourceType.Mipmap);
            // Any result of 0 or below falls back to ic_weather_none. Example: the name "Rain"
            // looks up ic_weather_rain.
            return resId > 0 ? resId : GetResourceIdByName(activity, "ic_weather_none", ResourceType.Mipmap);
        }
    }
}
