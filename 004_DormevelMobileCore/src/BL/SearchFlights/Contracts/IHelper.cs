namespace Dormevel.Mobile.Core.BL.SearchFlights.Contracts
{
	/// <summary>
	/// Reads passengers and cabin from a source (Retrieve) and writes them back (Apply).
	/// </summary>
	public interface IHelper
	{
		bool Apply();
		void Retrieve();
	}
}
