using Dormevel.Mobile.Core.BL.Data.Models.Deals;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;

namespace Dormevel.Mobile.Core.DAL.Entities.Deals
{
	/// <summary>
	/// A stored past search row.
	/// </summary>
	public interface IAirPastSearchEntity : IAirPastSearchModel, IEntity
	{
	}
}
