/*
 * Stores one exchange rate from a base currency to a counter currency. It implements IEntity and
 * ICurrencyConversionRate directly and is marked UserlessEntity, though it still carries a UserId
 * column.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.DAL.Entities.Common;

namespace Dormevel.Mobile.Core.DAL.Entities
{
	[UserlessEntity]
	public class CurrencyConversionRatesEntity : IEntity, ICurrencyConversionRate
	{
		public long Id { get; set; }
		public string UserId { get; set; }

		public string BaseCurrencyID { get; set; }
		public string CounterCurrencyID { get; set; }
		public decimal ExchangeRate { get; set; }
	}
}
