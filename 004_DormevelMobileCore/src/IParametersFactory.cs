/*
 * Creates the parameter objects for flight details and flight tab screens.
 */
namespace Dormevel.Mobile.Core
{
    public interface IParametersFactory
    {
        IFlightDetailsParameters GetFlightDetailsParameters();

        IFlightTabParameters GetFlightTabParameters();
    }
}
