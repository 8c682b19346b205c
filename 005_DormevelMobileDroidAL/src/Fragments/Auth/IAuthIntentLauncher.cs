/*
 * Lets a host start an authentication Intent on a caller's behalf.
 */
using Android.Content;

namespace Dormevel.Mobile.Droid.AL.Fragments.Auth
{
	public interface IAuthIntentLauncher
	{
		void LaunchAuthIntent(Intent intent);
	}
}
