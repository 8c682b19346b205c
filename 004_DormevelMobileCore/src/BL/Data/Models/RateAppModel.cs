/*
 * Adds the user's rate-dialog choice to an order's short identifying info.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models
{
    public class RateAppModel : OrderShortInfoModel
    {
        public BL.Data.Enums.RateDialogOptionsEnum RateDialogueResult;
    }
}
