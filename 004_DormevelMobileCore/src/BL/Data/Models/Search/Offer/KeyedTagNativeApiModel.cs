/*
 * Adds a struct-typed original key beside the inherited string Key.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
	public abstract class KeyedTagNativeApiModel<TKey> : TagNativeApiModel
		where TKey : struct
	{
		public TKey OrigKey { get; set; }
	}
}
