namespace Dormevel.Mobile.Core.Utils.Dialogs
{
	/// <summary>
	/// Visual kind of a dialog button.
	/// </summary>
	public enum DialogOptionKind
	{
		Deafult,
		Positive,
		Neutral,
		Negative,
		Destructive,
		ButtonlikeAccented
	}
}
