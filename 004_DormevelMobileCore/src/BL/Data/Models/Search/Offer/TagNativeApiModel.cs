
/*
 * Root of the API tag models, carrying only a string key.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
	public abstract class TagNativeApiModel
	{
		public string Key { get; set; }
	}
}
