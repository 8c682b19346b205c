
/*
 * Adds a struct-typed original key beside the string Key from Tag.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
	public abstract class KeyedTag<TKey> : Tag
		where TKey : struct
	{
		public TKey OrigKey { get; set; }
	}
}
