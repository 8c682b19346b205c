using System.Collections.Generic;

namespace Dormevel.Mobile.Core.Utils
{
	/// <summary>
	/// Sends an analytics event with optional parameters.
	/// </summary>
	public interface IAnalyticsTracker
	{
		void TrackEvent(string eventType, Dictionary<string, string> eventParams = null);
	}
}
