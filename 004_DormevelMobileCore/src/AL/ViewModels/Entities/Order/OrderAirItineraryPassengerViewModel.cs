/*
 * Wraps a passenger's person, ticket and booking data and classifies age from date of birth
 * against the current UTC time. A null Person gives an empty name and counts as an adult.
 */
using BRIRIBEX.Web.Models.Flights;
using BRIRIBEX.Web.Models.Users;
using Newtonsoft.Json;
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order
{
	public sealed class OrderAirItineraryPassengerViewModel
	{
		public PersonModel Person { get; set; }

		public string[] TicketNumbers { get; set; }

		public AirPassengerSectorModel[] BookingInfo { get; set; }

		public PenaltyModel Penalty { get; set; }

		public PersonalAccountModel[] FrequentTraveler { get; set; }

		[JsonIgnore]
		public string FullName => Person != null ? Person.FullName : string.Empty;

		[JsonIgnore]
		public bool IsAdult => !IsChild && !IsInfant;

		[JsonIgnore]
		public bool IsInfant
		{
			get
			{
				PersonModel person = Person;
				if (person != null)
				{
					// Anyone born 23 months or less before now counts as an infant.
					return person.DateOfBirth >= DateTime.UtcNow.AddMonths(-23);
				}
				return false;
			}
		}

		[JsonIgnore]
		public bool IsChild
		{
			get
			{
				// Infants are excluded first, so a child is under 12 years old but not an infant,
				// and the three categories never overlap.
				if (!IsInfant)
				{
					PersonModel person = Person;
					if (person != null)
					{
						return person.DateOfBirth >= DateTime.UtcNow.AddYears(-12);
					}
				}
				return false;
			}
		}
	}
}
