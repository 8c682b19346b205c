/*
 * Three ways a screen can be shown: fragment, activity, custom activity.
 */
namespace Dormevel.Mobile.Droid.AL.Navigation
{
	internal enum PresentationType
	{
		Fragment,
		Activity,
		ActivityCustom,
	}
}
