/*
 * A string code plus an integer Type that the price helpers compare.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	public class PtcNativeApiResponse
	{
		public string Code;
		public int Type;
	}
}
