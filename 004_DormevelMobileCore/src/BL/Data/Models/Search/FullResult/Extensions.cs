/*
 * Gives the opposite travel direction: Forward becomes Backward, and any other value becomes
 * Forward.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
	public static class Extensions
	{
		public static Direction GetOpposite(this Direction direction)
		{
			return direction == Direction.Forward
				? Direction.Backward
				: Direction.Forward;
		}
	}
}
