/*
 * Event message carrying an int progress value set in the constructor; no range is enforced.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchResult
{
    using Core.BL.EventsHub;

    public class LoadingProgressChanged : EventMessage
    {
        public LoadingProgressChanged(int progress)
        {
            this.Progress = progress;
        }

        public int Progress { get; private set; }
    }
}
