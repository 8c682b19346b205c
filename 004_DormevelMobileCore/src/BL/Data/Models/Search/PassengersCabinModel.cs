/*
 * Passenger counts for adults, children and infants, each a byte from 0 to 255, plus the cabin
 * class.
 */
using BRIRIBEX.Web.Models.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public sealed class PassengersCabinModel
    {
        public byte AdultsAmount { get; set; }
        public byte ChildrenAmount { get; set; }
        public byte InfantsAmount { get; set; }

        public AircraftCabinEnum CabinType { get; set; }
    }
}
