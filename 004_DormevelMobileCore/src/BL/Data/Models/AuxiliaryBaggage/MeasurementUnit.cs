/*
 * A weight or size value made of a MeasurementType, a Measure string and an optional numeric Unit,
 * with copying and value equality so BaggageInfoViewModelExtended can compare and hash it.
 */
using Dormevel.Mobile.Core.BL.Data.Models.AuxiliaryBaggage.Enums;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.AuxiliaryBaggage
{
    using System;

    public class MeasurementUnit : IEquatable<MeasurementUnit>
    {
        public MeasurementType Type { get; set; }

        public string Measure { get; set; }

        /// <summary>
        /// A null Unit is left out of the JSON output instead of being written as null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? Unit { get; set; }

        /// <summary>
        /// Every member is an enum, a string or a nullable double, so the copy shares no mutable
        /// state with the original.
        /// </summary>
        public MeasurementUnit Clone()
        {
            return new MeasurementUnit
            {
                Type = Type,
                Measure = Measure,
                Unit = Unit,
            };
        }

        /// <summary>
        /// Measure is compared with string's ordinal, case-sensitive operator, and two null Units
        /// count as equal.
        /// </summary>
        public bool Equals(MeasurementUnit other)
        {
            if (other == null)
            {
                return false;
            }

            if (Type != other.Type)
            {
                return false;
            }

            if (Measure != other.Measure)
            {
                return false;
            }

            if (Unit != other.Unit)
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object other)
        {
            var otherMeasurement = other as MeasurementUnit;
            if (otherMeasurement == null)
            {
                return false;
            }

            return this.Equals(otherMeasurement);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            hash = hash * 23 + this.Type.GetHashCode();

            if (Measure != null)
            {
                hash = hash * 23 + this.Measure.GetHashCode();
            }

            if (Unit.HasValue)
            {
                hash = hash * 23 + this.Unit.GetHashCode();
            }

            return hash;
        }
    }
}
