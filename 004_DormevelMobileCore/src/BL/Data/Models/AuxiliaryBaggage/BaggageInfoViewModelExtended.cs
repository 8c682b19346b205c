/*
 * Describes one baggage allowance or purchase by count, weight, size, price, type and optional
 * booking and charge statuses, with value equality so separately built instances with the same
 * data compare and hash as equal. Weight and size are compared through MeasurementUnit.Equals.
 * StatusText is left out of both Equals and GetHashCode, so items that differ only in that text
 * count as the same.
 */
using BRIRIBEX.Web.Models.Deals;
using Dormevel.Mobile.Core.BL.Data.Models.AuxiliaryBaggage.Enums;
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.AuxiliaryBaggage
{
    public class BaggageInfoViewModelExtended : IEquatable<BaggageInfoViewModelExtended>
    {
        public int Units { get; set; }

        public MeasurementUnit Weight { get; set; }

        public MeasurementUnit Size { get; set; }

        public AmountModel Price { get; set; }

        public AuxiliaryServiceType BaggageType { get; set; }

        public AuxiliaryServiceBookedStatus? BookedStatus { get; set; }

        public AuxiliaryServiceChargedStatus? ChargedStatus { get; set; }

        public string StatusText { get; set; }

        /// <summary>
        /// Puts the numeric Unit before the Measure text, e.g. Unit 23 and Measure "kg" give "23
        /// kg"; with no Weight the result is empty, and a null Unit leaves a leading space before
        /// Measure.
        /// </summary>
        public string GetWeightString()
        {
            if (Weight == null)
            {
                return string.Empty;
            }

            return $"{Weight.Unit} {Weight.Measure}";
        }

        /// <summary>
        /// Same formatting as GetWeightString, applied to Size.
        /// </summary>
        public string GetSize()
        {
            if (Size == null)
            {
                return string.Empty;
            }

            return $"{Size.Unit} {Size.Measure}";
        }

        /// <summary>
        /// Returns false at the first member that differs; object.Equals treats two nulls as equal
        /// and otherwise calls the member's own Equals.
        /// </summary>
        public bool Equals(BaggageInfoViewModelExtended other)
        {
            if (other == null)
            {
                return false;
            }

            if (Units != other.Units)
            {
                return false;
            }

            if (!object.Equals(Weight, other.Weight))
            {
                return false;
            }

            if (!object.Equals(Size, other.Size))
            {
                return false;
            }

            if (!object.Equals(Price, other.Price))
            {
                return false;
            }

            if (BaggageType != other.BaggageType)
            {
                return false;
            }

            // For each nullable status, null on exactly one side means unequal, two nulls pass,
            // and two values must match.
            if (BookedStatus == null && other.BookedStatus != null ||
                BookedStatus != null && other.BookedStatus == null)
            {
                return false;
            }

            if (BookedStatus != null && other.BookedStatus != null && BookedStatus != other.BookedStatus)
            {
                return false;
            }

            if (ChargedStatus == null && other.ChargedStatus != null ||
                ChargedStatus != null && other.ChargedStatus == null)
            {
                return false;
            }

            if (ChargedStatus != null && other.ChargedStatus != null && ChargedStatus != other.ChargedStatus)
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object other)
        {
            var otherOffer = other as BaggageInfoViewModelExtended;
            if (otherOffer == null)
            {
                return false;
            }

            return this.Equals(otherOffer);
        }

        /// <summary>
        /// Mixes members in the same order Equals checks them and skips null members instead of
        /// hashing them, e.g. Units 1 with every optional member null gives (17*23+1)*23 = 9016
        /// plus the BaggageType hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            hash = hash * 23 + this.Units.GetHashCode();

            if (Weight != null)
            {
                hash = hash * 23 + this.Weight.GetHashCode();
            }

            if (Size != null)
            {
                hash = hash * 23 + this.Size.GetHashCode();
            }

            if (Price != null)
            {
                hash = hash * 23 + this.Price.GetHashCode();
            }

            hash = hash * 23 + this.BaggageType.GetHashCode();

            if (BookedStatus != null)
            {
                hash = hash * 23 + this.BookedStatus.GetHashCode();
            }

            if (ChargedStatus != null)
            {
                hash = hash * 23 + this.ChargedStatus.GetHashCode();
            }

            return hash;
        }
    }

}
