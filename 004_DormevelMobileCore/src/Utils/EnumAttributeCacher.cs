/*
 * Looks up and memoizes the attribute of a chosen type on enum members, through one lazily created
 * shared instance. Get builds an int key from the enum type, the attribute type and the member's
 * hash. On a miss it calls CacheEnumAttributes, which reflects over every member of that enum once
 * and stores each member's attribute, or null when it has none. Each write replaces the immutable
 * dictionary with a new one. Later lookups for any member of the same enum and attribute pair come
 * from the dictionary without reflection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;

namespace Dormevel.Mobile.Core.Utils
{
    public sealed class EnumAttributeCacher
    {
        /// <summary>
        /// Maps the combined hash to the attribute; a null value means the member was checked and
        /// has no such attribute.
        /// </summary>
        private ImmutableDictionary<int, Attribute> _cache;
        private static EnumAttributeCacher _instance;

        public static EnumAttributeCacher Instance => _instance ?? (_instance = new EnumAttributeCacher());

        private EnumAttributeCacher()
        {
            _cache = ImmutableDictionary<int, Attribute>.Empty;
        }

        public TAttr Get<TEnum, TAttr>(TEnum eValue)
            where TEnum : Enum, IConvertible
            where TAttr : Attribute
        {
            // Prefix is ((17*23 + hash(TEnum))*23 + hash(TAttr)); the same prefix goes to
            // CacheEnumAttributes, so both sides compute identical keys.
            var attrByTypeHash = 17;
            attrByTypeHash = (attrByTypeHash * 23) + typeof(TEnum).GetHashCode();
            attrByTypeHash = (attrByTypeHash * 23) + typeof(TAttr).GetHashCode();

            // The member's hash is added as one more *23 step, matching the key formula in
            // CacheEnumAttributes.
            var attrValueKeyHash = (attrByTypeHash * 23) + eValue.GetHashCode();

            if (_cache.TryGetValue(attrValueKeyHash, out var attrExists))
            {
                // A cached null lands here too and returns null without another reflection pass.
                return attrExists as TAttr;
            }

            // Cache values attributes for this Enum type
            CacheEnumAttributes<TEnum, TAttr>(attrByTypeHash);

            // Okay fine, cache updated - try again :)
            if (_cache.TryGetValue(attrValueKeyHash, out var attr))
            {
                return attr as TAttr;
            }

            // Values requesting not exists in this Enum type
            return default;
        }

        /// <summary>
        /// Fills entries for every member of TEnum at once, so a first miss on one member also
        /// primes its siblings.
        /// </summary>
        private void CacheEnumAttributes<TEnum, TAttr>(int hashBase)
            where TEnum : Enum, IConvertible
            where TAttr : Attribute
        {
            // Only declared members get keys; an undeclared number finds nothing on the retry in
            // Get and returns null.
            var values = Enum.GetValues(typeof(TEnum)).Cast<TEnum>();

            var kvps = new List<KeyValuePair<int, Attribute>>();
            foreach (var enumValue in values)
            {
                // SetItem overwrites an existing key instead of throwing, so priming the same enum
                // twice does not throw.
                _cache = _cache.SetItem(
                    (hashBase * 23) + enumValue.GetHashCode(),
                    (Attribute)GetEnumAttribute<TEnum, TAttr>(enumValue));
            }

            _cache = _cache.AddRange(kvps);
        }

        private static TAttribute GetEnumAttribute<TEnumType, TAttribute>(TEnumType enumMember) where TEnumType : Enum where TAttribute : Attribute
        {
            // The field is found by the member's ToString name; a combined flags value formats as
            // "A, B" or as digits, matches no field, and yields null.
            var feildInfo = enumMember.GetType().GetRuntimeField(enumMember.ToString());

            if (feildInfo != null)
            {
                // Attributes are read with inherit set to false, and only the first match is
                // returned.
                var attr = feildInfo.GetCustomAttributes(typeof(TAttribute), false).FirstOrDefault() as TAttribute;

                return attr;
            }

            return default;
        }
    }
}
