namespace Dormevel.Mobile.Core.Utils.Dialogs
{
	/// <summary>
	/// Whether and how a loader is shown around a connection check.
	/// </summary>
	public enum LoaderOption
	{
		WithoutLoader,
		OnlyStart,
		StartAndStop,
		AnimationOnly,
		DialogWithoutTimeout,
		DoNotHide,
		LoaderAlarm,
		NavigateBack
	}
}
