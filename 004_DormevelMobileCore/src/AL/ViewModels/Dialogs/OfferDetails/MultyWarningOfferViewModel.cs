/*
 * Plain data model for a multi-warning offer dialog: a warning group for the icon, a header title,
 * info blocks and options, all held as public fields with no logic.
 */
using System.Collections.Generic;

using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Blocks;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.Utils.Dialogs;


namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails
{
    public class MultyWarningOfferViewModel : BaseDialogViewModel
    {
        public WarningGroup IconType;
        public string HeaderTitle;
        public List<IDialogInfoBlock> Blocks;

        public List<DialogOption> Options;
    }
}
