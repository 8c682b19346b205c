/*
 * Tracks leg details opens by direction, and sends a separate event when the second leg opens.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics
{
    public interface ILegDetailsAnalytics
    {
        void TrackScreenOpenIfNeeded(Direction direction);
        void OnSecondLegOpen();
    }
}
