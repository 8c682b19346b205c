/*
 * Display blocks for a search summary item, each holding a text value, a color and, for editable
 * blocks, a title and an enabled flag.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity
{
    public abstract class BaseSearchItemBlock
    {
        public string TextValue { get; internal set; }
        public string ValueColor { get; internal set; }
    }

    public class SearchItemBlock : BaseSearchItemBlock
    {
        public string Title { get; internal set; }
        public bool IsEnabled { get; internal set; }

        public SearchItemBlock(string title)
        {
            Title = title;
            // Starts with empty text and enabled.
            TextValue = string.Empty;
            IsEnabled = true;
        }
    }

    public sealed class ReturnBlock : SearchItemBlock
    {
        public bool ReturnBlockVisible { get; internal set; }
        public bool RemoveButtonActive { get; internal set; }
        public bool RemoveButtonVisible { get; internal set; }

        /// <summary>
        /// Red while removal is possible, otherwise gray.
        /// </summary>
        public string RemoveButtonColor => RemoveButtonActive
            ? "#FA6C7D"
            : GlobalConstants.Color.GrayText;

        public ReturnBlock(string title) : base(title)
        {
            // The return block starts hidden with its remove button inactive until an InitItem
            // enables it.
            ReturnBlockVisible = false;
            RemoveButtonActive = false;
        }
    }
}
