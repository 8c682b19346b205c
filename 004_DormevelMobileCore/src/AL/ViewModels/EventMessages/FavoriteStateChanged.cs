/*
 * Event message carrying an item id and its new favorite state, both fixed at construction.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages
{
    using BL.EventsHub;

    public class FavoriteStateChanged : EventMessage
    {
        public string Id { get; }

        public bool NewState { get; }

        public FavoriteStateChanged(string id, bool newState)
        {
            this.Id = id;
            this.NewState = newState;
        }
    }
}
