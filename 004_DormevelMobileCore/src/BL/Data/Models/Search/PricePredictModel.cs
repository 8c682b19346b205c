/*
 * Declares a class with no members, so instances carry no data.
 */
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
	public class PricePredictModel
	{
    }
}
