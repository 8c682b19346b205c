using BRIRIBEX.Currencies.Cache;
using BRIRIBEX.Currencies.Models;
using BRIRIBEX.Web.Models.Search;
using Newtonsoft.Json;

namespace BRIRIBEX.Web.Models.Deals
{
    /// <summary>
    /// Implemented by models that carry a current amount.
    /// </summary>
    public interface IPricedModel
    {
        AmountModel AmountCurrent { get; set; }
    }

}
