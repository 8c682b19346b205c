/*
 * Returns 0 instead of NaN, double.MinValue or double.MaxValue. Other values, including
 * infinities, pass through unchanged.
 */
namespace Dormevel.Mobile.Core.BL.Data.Extensions
{
    public static class NumericExtensions
    {
        public static double GetSafe(this double source)
        {
            if (double.IsNaN(source) || source.Equals(double.MinValue) || source.Equals(double.MaxValue))
            {
                return 0;
            }

            return source;
        }
    }
}
