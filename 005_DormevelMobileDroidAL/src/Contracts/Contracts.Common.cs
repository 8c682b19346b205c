/*
 * Small contracts that let code ask a host for a snackbar anchor view or a progress bar, or have
 * it forward activity results.
 */
using Android.Content;
using Android.Views;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Android.Widget;
using Android.App;

namespace Dormevel.Mobile.Droid.AL.Contracts
{
	public interface ISnackBarContainer
	{
		View SnackBarContainer { get; }
	}

	public interface IProgressBarHolder
	{
		ProgressBar ProgressBar { get; }
	}

	public interface IActivityResultHandler
	{
		void OnActivityResult(int requestCode, Result resultCode, Intent data);
	}
}
