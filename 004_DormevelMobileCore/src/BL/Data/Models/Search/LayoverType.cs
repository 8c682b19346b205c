/*
 * Layover kinds; Plain is explicitly zero, the default.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public enum LayoverType
    {
        Plain = 0,
        TightConnection,
        AirportChange,
        Overnight
    }
}
