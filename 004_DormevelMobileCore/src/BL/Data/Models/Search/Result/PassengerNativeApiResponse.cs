/*
 * One passenger, with a person type and the accounting lines that make up their price, plus static
 * helpers that turn a passenger list into one price. Each helper returns zero for a null or empty
 * list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	public class PassengerNativeApiResponse
	{
		public PersonNativeApiResponse Person;
		public IList<AccountingLineNativeApiResponse> AccountingLines;
		public IList<AirPassengerSectorNativeApiResponse> BookingInfo;

		/// <summary>
		/// Sums the lines of the first passenger whose DefaultPtc.Type is 1; zero if none matches.
		/// </summary>
		public static decimal GetPricePerAdult( IList<PassengerNativeApiResponse> passengers )
		{
			if( passengers == null || passengers.Count == 0 )
				return decimal.Zero;

			int paxADT = 1;
			var paxAdt = passengers.FirstOrDefault( p => p?.Person?.DefaultPtc != null && p.Person.DefaultPtc.Type == paxADT);

			if( paxAdt == null )
				return decimal.Zero;

			return paxAdt.AccountingLines.Sum(al => al.Amount);
		}

		/// <summary>
		/// Averages every passenger's line total regardless of type; for example, 100 and 50 give
		/// 75.
		/// </summary>
		public static decimal GetPricePerPerson( IList<PassengerNativeApiResponse> passengers )
		{
			if( passengers == null || passengers.Count == 0 )
				return decimal.Zero;
			decimal PersonsSummOfRetailPrices = 0;
			int PersonsCount = 0;
			foreach ( var pers in passengers )
			{
				PersonsSummOfRetailPrices += pers.AccountingLines.Sum( x => x.Amount );
				PersonsCount++;
			}
			return PersonsSummOfRetailPrices / PersonsCount;
		}

		/// <summary>
		/// Adds the line totals of passengers whose DefaultPtc is present with a non-zero Type.
		/// </summary>
		public static decimal GetTotalPrice( IList<PassengerNativeApiResponse> passengers )
		{
			if( passengers == null || passengers.Count == 0 )
				return decimal.Zero;
			decimal TotalRetailPrice = 0;
			var AdultCollection = passengers.Where(p => p?.Person?.DefaultPtc != null && p.Person.DefaultPtc.Type != 0);

			TotalRetailPrice = AdultCollection.Sum( s => s.AccountingLines.Sum( al => al.Amount ) );
			
			return TotalRetailPrice;
		}
	}
}
