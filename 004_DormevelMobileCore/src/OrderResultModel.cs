using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core
{
	public sealed class OrderResultModel<T> : IOrderResultInitializator where T : class
	{
		/// <summary>
		/// Order
		/// </summary>
		public T Order { get; set; }

		/// <summary>
		/// Sector
		/// </summary>
		public OrderAirItinerarySectorViewModel Sector;

		/// <summary>
		/// SectorDiff
		/// </summary>
		public OrderAirItinerarySectorViewModel SectorDiff;

		/// <summary>
		/// SectorBest
		/// </summary>
		public OrderAirItinerarySectorViewModel SectorBest;

		/// <summary>
		/// SectorIndex
		/// </summary>
		public int SectorIndex;

		/// <summary>
		/// LegNumber
		/// </summary>
		public int LegNumber;

		/// <summary>
		/// True only for the first sector of the first leg, with both indexes zero-based.
		/// </summary>
		internal bool IsFirstSector => LegNumber == 0 && SectorIndex == 0;

		/// <summary>
		/// Result factory
		/// </summary>
		public IMethodResultFactory ResultFactory { get; set; }

		/// <summary>
		/// ISharedTripManager
		/// </summary>
		public ISharedTripManager SharedTripManager { get; set; }

		/// <summary>
		/// IParametersFactory
		/// </summary>
		public IParametersFactory ParametersFactory { get; set; }

		/// <summary>
		/// Metro ID of the place cover
		/// </summary>
		public string PlacecoverMetroId { get; set; }

		/// <summary>
		/// Place Cover data/img
		/// </summary>
		public byte[] PlaceCover { get; set; }

		/// <inheritdoc/>
		public override string ToString() => JsonConvert.SerializeObject(this);
	}
}
