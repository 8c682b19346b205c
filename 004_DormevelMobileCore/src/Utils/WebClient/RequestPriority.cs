namespace Dormevel.Mobile.Core.Utils.WebClient
{
	/// <summary>
	/// How urgent a request is; it picks the request timeout (RequestPriorityHelper).
	/// </summary>
	public enum RequestPriority
	{
		UserInitiated,
		Important,
		Good,
		Background,
		Low
	}
}
