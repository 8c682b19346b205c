using System;

namespace Dormevel.Mobile.Core.Utils.Time
{
	/// <summary>
	/// Server clock as seen from the device.
	/// </summary>
	public interface IServerDateTime
	{
		DateTime ServerUtcNow { get; }
		DateTime ServerLocalTime { get; }
		TimeSpan Offset { get; }
		void TryRetrieveServerDateTime();
	}
}
