
/*
 * Root of the search tag models, carrying only a string key.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
	public abstract class Tag
	{
		public string Key { get; set; }
	}
}
