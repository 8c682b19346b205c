/*
 * Units a measurement is given in; Unknown is the zero default.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.AuxiliaryBaggage.Enums
{
    public enum MeasurementType
    {
        Unknown,
        Weight,
        Length,
        Mile,
        Percent
    }
}
