/*
 * Copies objects in two ways: a deep clone by round-tripping through Json.NET, and a new list that
 * holds the same elements.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Data.Models;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Only what Json.NET serializes with default settings, normally public properties and
        /// fields, survives the copy.
        /// </summary>
        public static T CloneJson<T>(this T source)
        {
            // Don't serialize a null object, simply return the default for that object
            if (ReferenceEquals(source, null))
            {
                return default(T);
            }

            // Replace makes the deserializer assign new collections instead of adding items to
            // ones the constructor already created, which would duplicate entries.
            JsonSerializerSettings jsonSettings = new JsonSerializerSettings()
            {
                ObjectCreationHandling = ObjectCreationHandling.Replace
            };

            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source), jsonSettings);
        }

        /// <summary>
        /// Shallow copy: the new list is independent, but reference-type elements are the same
        /// objects as in the source.
        /// </summary>
        public static List<T> Clone<T>(this IEnumerable<T> oldList)
        {
            return new List<T>(oldList);
        }
    }
}
