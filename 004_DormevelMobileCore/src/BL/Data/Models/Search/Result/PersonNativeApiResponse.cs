/*
 * Holds the passenger's DefaultPtc record, read by the price helpers.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	public class PersonNativeApiResponse
	{
		public PtcNativeApiResponse DefaultPtc;
	}
}
