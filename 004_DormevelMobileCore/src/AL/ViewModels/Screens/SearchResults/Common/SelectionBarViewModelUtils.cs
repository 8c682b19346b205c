/*
 * Extension that builds a selection bar's exchange sub-message and makes it visible. A null model
 * is ignored and nothing is changed.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common;
using Dormevel.Mobile.Core.Resources;
using System.Runtime.CompilerServices;
using System.Text;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common
{
    public static class SelectionBarViewModelUtils
    {
        public static void SetExchangesSubMessage(this SelectionBarViewModel model, bool isMixedPax, bool isWaiverApplicable)
        {
            if (model == null)
            {
                return;
            }

            model.SubMessageVisible = true;
            var subMessage = new StringBuilder(string.Empty);
            // With mixed passengers, the per-adult prefix and a comma come first; otherwise the
            // prices word and a space come first. Then comes the fee-only text when a waiver
            // applies, or the penalty text when it does not. For example, mixed passengers with a
            // waiver give "<per adult>, <fee only>".
            if (isMixedPax)
            {
                subMessage.Append(AppStrings.FullResults_PricesPerAdult);
                subMessage.Append(", ");
            }
            else
            {
                subMessage.Append(AppStrings.Exchange_prices_word);
                subMessage.Append(" ");
            }

            subMessage.Append(isWaiverApplicable ? AppStrings.Exchange_Includes_only_fee : AppStrings.Exchange_Includes_penalty);

            model.SelectLegSubMessage = subMessage.ToString();
        }
    }
}
