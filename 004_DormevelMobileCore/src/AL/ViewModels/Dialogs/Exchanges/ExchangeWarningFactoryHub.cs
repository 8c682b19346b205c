using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Pricing;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Requesting;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Requesting.Bundles;
using Dormevel.Mobile.Core.Utils.Localization;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges
{
    /// <summary>
    /// Option indices shared by every exchange warning; handlers compare against these, so both
    /// must stay distinct.
    /// </summary>
    public class ExchangeWarningFactoryHub
    {
        public const int NegativeOptionIndex = 0;
        public const int PositiveOptionIndex = 1;
    }
}
