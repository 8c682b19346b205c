namespace Dormevel.Mobile.Core.Utils.Time
{
	/// <summary>
	/// Seconds on a clock that wall-clock changes do not move.
	/// </summary>
	public interface IMonotonicTimeProvider
	{
		double Seconds { get; }
	}
}
