/*
 * Event message naming a changed property, with an int hash for its view model.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages
{
    using BL.EventsHub;

    public class PropertyChanged : EventMessage
    {
        public int ViewModelHash { get; set; }
        public string PropertyName { get; set; }
    }
}
