/*
 * Stores a past air search through sqlite-net. The model's properties become columns, Id is added
 * for the entity contract, and the external id is taken from Signature.
 */
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Models.Deals;
using Dormevel.Mobile.Core.DAL.Entities.Common;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using SQLite;

namespace Dormevel.Mobile.Core.DAL.Entities.Deals
{
	[UserlessEntity]
	public class AirPastSearchEntity : AirPastSearchModel, IAirPastSearchEntity, IEntityWithExternalId<string>
	{
			public long Id { get; set; }

		/// <summary>
		/// Ignore keeps this explicit interface property out of the table's columns.
		/// </summary>
		[Ignore]
		string IEntityWithExternalId<string>.ExternalId => Signature;
	}
}
