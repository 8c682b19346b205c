/*
 * Generic enum helpers plus bitwise set operations on FlightStatusTypeEnum, which treat that enum
 * as a set of bit flags.
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Extension
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The cast works because Enum.GetValues returns an array whose element type is T itself.
        /// </summary>
        public static T[] GetValues<T>() where T : Enum
        {
            return (T[])Enum.GetValues(typeof(T));
        }

        /// <summary>
        /// True when every bit of valuesToCheck is set in source. Enum.HasFlag returns true for a
        /// zero argument and throws when the two enum types differ.
        /// </summary>
        public static bool Contains(this Enum source, Enum valuesToCheck)
        {
            return source.HasFlag(valuesToCheck);
        }

        /// <summary>
        /// Exact equality. A combined value never Is one of its single flags.
        /// </summary>
        public static bool Is(this FlightStatusTypeEnum source, FlightStatusTypeEnum valueToCheck)
        {
            return source == valueToCheck;
        }

        /// <summary>
        /// Subset test: true when source has no bit outside valuesToCheck. For example, A Are (A|B)
        /// is true, and (A|C) Are (A|B) is false.
        /// </summary>
        public static bool Are(this FlightStatusTypeEnum source, FlightStatusTypeEnum valuesToCheck)
        {
            return (source | valuesToCheck) == valuesToCheck;
        }

        public static bool IsNone(this FlightStatusTypeEnum source)
        {
            return source == FlightStatusTypeEnum.None;
        }

        /// <summary>
        /// True when the two values share at least one bit, so None never matches anything.
        /// </summary>
        public static bool IsOneOf(this FlightStatusTypeEnum source, FlightStatusTypeEnum valueToCheck)
        {
            return (source & valueToCheck) != 0;
        }

        /// <summary>
        /// XOR flips each given bit. Calling it twice with the same value restores the original.
        /// </summary>
        public static FlightStatusTypeEnum Toggle(this FlightStatusTypeEnum source, FlightStatusTypeEnum toggleValues)
        {
            return source ^ toggleValues;
        }

        public static FlightStatusTypeEnum IntersectWith(this FlightStatusTypeEnum first, FlightStatusTypeEnum second)
        {
            return first & second;
        }

        /// <summary>
        /// Clears only the given bits and leaves all others as they were.
        /// </summary>
        public static FlightStatusTypeEnum Unset(this FlightStatusTypeEnum source, FlightStatusTypeEnum valuesToUnset)
        {
            return source & ~valuesToUnset;
        }
    }
}
