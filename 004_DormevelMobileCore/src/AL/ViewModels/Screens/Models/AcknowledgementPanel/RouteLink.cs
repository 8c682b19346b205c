/*
 * Immutable holder of four integers set once in the constructor: a position, a length, a leg index
 * and a sector index.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Models.AcknowledgementPanel
{
	public class RouteLink
	{
		public int Position { get; }
		
		public int TextLenght { get; }
		
		public int LegIndex { get; }
		
		public int SectorIndex { get; }

		public RouteLink(int position, int textLenght, int legIndex, int sectorIndex)
		{
			Position = position;
			TextLenght = textLenght;
			LegIndex = legIndex;
			SectorIndex = sectorIndex;
		}
	}
}
