/*
 * Event message for a finished feed page request. Error stays null with the parameterless
 * constructor and holds the given text otherwise.
 */
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages
{
    public class FeedNextPageRequestCompete : EventMessage
    {
        public string Error { get; private set; }

        public FeedNextPageRequestCompete()
        {
        }

        public FeedNextPageRequestCompete(string error)
        {
            Error = error;
        }
    }

}
