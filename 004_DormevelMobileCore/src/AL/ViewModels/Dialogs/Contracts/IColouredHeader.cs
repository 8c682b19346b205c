namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Contracts
{
    /// <summary>
    /// The header colours are strings in the same form as the Color attributes, such as "#333333".
    /// </summary>
    public interface IColouredHeader
    {
        /// <summary>
        /// Used to set background color for the header
        /// </summary>
        string HeaderBackgroundColor { get; }

        /// <summary>
        /// Used to set text color for the title
        /// </summary>
        string HeaderForegroundColor { get; }
    }
}
