/*
 * Distinguishes suggestion sources: a past search, a city or an airport, valued 0, 1 and 2.
 */
namespace Dormevel.Mobile.Core.DAL.Entities.Enums
{
    public enum SuggestionType
    {
        PastSearch,
        LocationCity,
        LocationAirport,
    }
}
