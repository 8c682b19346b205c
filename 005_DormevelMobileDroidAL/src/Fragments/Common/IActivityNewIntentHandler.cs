/*
 * Receives the extras Bundle when an activity gets a new Intent.
 */
using Android.OS;

namespace Dormevel.Mobile.Droid.AL.Fragments.Common
{
	public interface IActivityNewIntentHandler
	{
		void OnNewIntent(Bundle extras);
	}
}
