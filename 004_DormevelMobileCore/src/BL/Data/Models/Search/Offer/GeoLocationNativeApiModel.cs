/*
 * Holds a geographic location from the native API and computes distances between such locations.
 * IsValid checks the coordinate ranges, and DistanceVincentyMeters relies on it before computing
 * the ellipsoidal distance. The conversion helpers turn distances into other units.
 * double.MinValue is the failure value: the distance method returns it for null, invalid or
 * non-converging input, and the converters pass it through unchanged instead of scaling it.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public class GeoLocationNativeApiModel
    {
        //---------------------------------------------------------------------

        public string LocationId { get; set; }

        //---------------------------------------------------------------------

        public string LocationKey { get; set; }

        //---------------------------------------------------------------------

        public LocationMatch LocationMatch { get; set; }

        //---------------------------------------------------------------------

        public string CountryId { get; set; }

        //---------------------------------------------------------------------

        public string MetroId { get; set; }

        //---------------------------------------------------------------------

        public string StateId { get; set; }

        //---------------------------------------------------------------------

        public string AreaId { get; set; }

        //---------------------------------------------------------------------

        public string ZoneId { get; set; }

        //---------------------------------------------------------------------

        public double Latitude { get; set; }

        //---------------------------------------------------------------------

        public double Longitude { get; set; }

        //---------------------------------------------------------------------

        public string TimeZoneName { get; set; }

        //---------------------------------------------------------------------

        public double TimeOffsetHours { get; set; }

        //---------------------------------------------------------------------

        public string AirportName { get; set; }

        //---------------------------------------------------------------------

        public string CountryName { get; set; }

        //---------------------------------------------------------------------

        public string MetroName { get; set; }

        //---------------------------------------------------------------------

        public bool IsValid()
        {
            // Latitude must lie within -90 to 90 degrees and longitude within -180 to 180 degrees,
            // bounds included, so a latitude of 90.5 fails.
            if (this.Latitude > 90 ||
                this.Latitude < -90)
            {
                return false;
            }
            if (this.Longitude > 180 ||
                this.Longitude < -180)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// One statute mile is exactly 1.609344 km, so 10 miles gives 16.09344 km. double.MinValue
        /// is returned as is, so a failed distance stays recognisable.
        /// </summary>
        public static double MilesToKM(double distMiles)
        {
            if (distMiles != double.MinValue)
            {
                return distMiles * 1.609344;
            }
            return double.MinValue;
        }

        /// <summary>
        /// This is the inverse of MilesToKM: 16.09344 km gives 10 miles.
        /// </summary>
        public static double KMToMiles(double distKM)
        {
            if (distKM != double.MinValue)
            {
                return distKM / 1.609344;
            }
            return double.MinValue;
        }

        /// <summary>
        /// One nautical mile is 1.852 km, so 3.704 km gives 2 nautical miles.
        /// </summary>
        public static double KMToNauticalMiles(double distKM)
        {
            if (distKM != double.MinValue)
            {
                return distKM / 1.852;
            }
            return double.MinValue;
        }

        //---------------------------------------------------------------------

        public static double DistanceVincentyMeters(GeoLocationNativeApiModel loc1, GeoLocationNativeApiModel loc2)
        {
            // Null or out-of-range locations give double.MinValue instead of a distance.
            if (loc1 == null ||
                loc2 == null)
            {
                return double.MinValue;
            }
            if (!loc1.IsValid() ||
                !loc2.IsValid())
            {
                return double.MinValue;
            }
            double lat1 = loc1.Latitude;
            double lon1 = loc1.Longitude;
            double lat2 = loc2.Latitude;
            double lon2 = loc2.Longitude;
            // These are the semi-major axis a and semi-minor axis b, in metres, and the flattening
            // f of the WGS-84 ellipsoid. The result comes out in metres because a and b are in
            // metres.
            double a = 6378137;
            double b = 6356752.314245;
            double f = 1 / 298.257223563;
            double L = DegreeToRadian(lon2 - lon1);
            // U1 and U2 are the reduced latitudes on the ellipsoid; L is the longitude difference
            // in radians.
            double U1 = Math.Atan((1 - f) * Math.Tan(DegreeToRadian(lat1)));
            double U2 = Math.Atan((1 - f) * Math.Tan(DegreeToRadian(lat2)));
            double sinU1 = Math.Sin(U1);
            double cosU1 = Math.Cos(U1);
            double sinU2 = Math.Sin(U2);
            double cosU2 = Math.Cos(U2);

            // lambda starts as the longitude difference and is refined until it changes by no more
            // than 1e-12 radians or 100 passes have been used.
            double lambda = L;
            double lambdaP;
            int iterLimit = 100;
            double sinLambda, cosLambda, sinSigma, cosSigma, sigma,
                   sinAlpha, cosSqAlpha, cos2SigmaM, C, uSq, A, B,
                   deltaSigma;
            do
            {
                sinLambda = Math.Sin(lambda);
                cosLambda = Math.Cos(lambda);
                sinSigma = Math.Sqrt((cosU2 * sinLambda) * (cosU2 * sinLambda) + (cosU1 * sinU2 - sinU1 * cosU2 * cosLambda) * (cosU1 * sinU2 - sinU1 * cosU2 * cosLambda));
                // A zero sinSigma means the two points coincide, so the distance is 0.
                if (sinSigma == 0)
                {
                    return 0.0;
                }
                cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
                sigma = Math.Atan2(sinSigma, cosSigma);
                sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
                cosSqAlpha = 1 - sinAlpha * sinAlpha;
                // cosSqAlpha is zero when the line runs along the equator, so cos2SigmaM is set to
                // 0 to avoid dividing by zero.
                cos2SigmaM = cosSqAlpha != 0 ? cosSigma - 2 * sinU1 * sinU2 / cosSqAlpha : 0;
                C = f / 16 * cosSqAlpha * (4 + f * (4 - 3 * cosSqAlpha));
                lambdaP = lambda;
                lambda = L + (1 - C) * f * sinAlpha * (sigma + C * sinSigma * (cos2SigmaM + C * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
            }
            while (Math.Abs(lambda - lambdaP) > 1e-12 && --iterLimit > 0);
            // The loop leaves iterLimit at 0 only when it runs out of passes without settling,
            // which can happen for nearly antipodal points. double.MinValue then signals the
            // failure.
            if (iterLimit == 0)
            {
                return double.MinValue;
            }
            // With lambda settled, uSq, A and B form the series terms that turn the angular
            // distance sigma into a length on the ellipsoid.
            uSq = cosSqAlpha * (a * a - b * b) / (b * b);
            A = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            B = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));
            deltaSigma = B * sinSigma * (cos2SigmaM + B / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM) - B / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
            var s = b * A * (sigma - deltaSigma);
            // The result is rounded to three decimals, which is millimetres.
            return Math.Round(s, 3);
        }

        //---------------------------------------------------------------------

        private static double DegreeToRadian(double angle)
        {
            // For example, 180 degrees gives π radians.
            return (Math.PI * angle / 180.0);
        }

        //---------------------------------------------------------------------
    }
}
