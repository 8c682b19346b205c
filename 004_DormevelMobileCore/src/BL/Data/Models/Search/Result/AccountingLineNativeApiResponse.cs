/*
 * One priced line of a passenger: account type, amount and currency.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	public class AccountingLineNativeApiResponse
	{
		public int AccountTypeId;
		public decimal Amount;
		public string Currency;
	}
}
