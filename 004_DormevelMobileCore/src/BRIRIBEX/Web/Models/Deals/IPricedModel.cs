/*
 * Contract for models that expose a settable current price amount.
 */
using Newtonsoft.Json;

namespace BRIRIBEX.Web.Models.Deals
{
    public interface IPricedModel
    {
        AmountModel AmountCurrent { get; set; }
    }

}
