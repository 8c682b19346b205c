/*
 * Two dialog info-block shapes: one holds text with an icon name, the other holds text only.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Blocks;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Blocks
{
    public class IconTextBlock : IDialogInfoBlock
    {
        public string Text;
        public string IconName;
    }

    public class TextBlock : IDialogInfoBlock
    {
        public string Text;
    }
}
