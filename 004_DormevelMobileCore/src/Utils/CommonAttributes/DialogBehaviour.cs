namespace Dormevel.Mobile.Core.Utils.CommonAttributes
{
	/// <summary>
	/// Whether a warning dialog blocks going on.
	/// </summary>
	public enum DialogBehaviour
	{
		Regular,
		Blocking
	}
}
