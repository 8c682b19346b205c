/*
 * Option indices used by warning factories: negative options use 0 and positive options use 1.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges
{
    public class ExchangeWarningFactoryHub
    {
        public const int NegativeOptionIndex = 0;
        public const int PositiveOptionIndex = 1;
    }
}
