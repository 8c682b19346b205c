/*
 * Tree node pairing a location with its child nodes, which may nest further.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
	public class GeoLocationSearchNode
	{
		public GeoLocationModel Location;
		public GeoLocationSearchNode[] Children;
	}
}
