/*
 * Creates the flight details and flight tab parameter objects, returning a new instance on each
 * call. The factory keeps no state.
 */
namespace Dormevel.Mobile.Core
{
    public class DefaultParametersFactory : IParametersFactory
    {
        public DefaultParametersFactory()
        {
        }

        public IFlightDetailsParameters GetFlightDetailsParameters()
        {
            return new FlightDetailsParameters();
        }

        public IFlightTabParameters GetFlightTabParameters()
        {
            return new FlightTabParameters();
        }
    }
}
