/*
 * Exposes which SuggestionType a search suggestion item is.
 */
using Dormevel.Mobile.Core.DAL.Entities.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public interface ISearchSuggestion
    {
        SuggestionType SuggestionType { get; }
    }
}
