namespace Dormevel.Mobile.Core.Utils.ClearTool.Contracts
{
	/// <summary>
	/// Clears the platform web view cache and cookies.
	/// </summary>
	public interface IWebCacheCleaner
	{
		void DoClean();
	}
}
