namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Contracts
{
    /// <summary>
    /// This is the header icon tint, given as a colour string.
    /// </summary>
    public interface IHeaderIcon
    {
        /// <summary>
        /// Used to set icon colours for the header
        /// </summary>
        string IconColor { get; }
    }
}
