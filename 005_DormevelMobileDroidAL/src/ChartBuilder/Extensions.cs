using System.Collections.Generic;
using OxyPlot;

namespace Dormevel.Mobile.Droid.AL.ChartBuilder
{
    public static class Extensions
    {
        /// <summary>
        /// Find the index of the series that has the value of a DataPoint base don it's X and Y value not the reference.
        /// </summary>
        /// <returns>Index of the series, -1 if not found</returns>
        public static int GetIndexFromSeries(this List<DataPoint> dataPoints, DataPoint dataPoint) 
        {
            // Matches by coordinates because DataPoint is a value type; double equality is exact,
            // so a computed point such as 0.1+0.2 will not match 0.3.
            return dataPoints.FindIndex(point => point.X.Equals(dataPoint.X) && point.Y.Equals(dataPoint.Y));
        }
    }
}
