/*
 * Holds one warning group and its warnings, as passed to ShowPendingWarning.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public class WarningDialogContent
    {
        public WarningGroup Group;
        public List<WarningDetails> InnerWarnings;
    }
}
