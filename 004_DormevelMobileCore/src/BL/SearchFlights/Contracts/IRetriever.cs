/*
 * Contract for an object that fetches something, with no argument or result.
 */
namespace Dormevel.Mobile.Core.BL.SearchFlights.Contracts
{
    public interface IRetriever
    {
        void Retrieve();
    }
}
