/*
 * Holds a global flag that is true only while RunWithoutAnimation runs its command, with
 * try/finally clearing it even if the command throws; NoAnimation is an empty Animation subclass.
 */
using System;

using Android.Views.Animations;

namespace Dormevel.Mobile.Droid.AL.Fragments.Utils
{
	public class FragmentAnimationUtils
	{
	    public static bool FragmentBackAnimationDisabled;

        public class NoAnimation : Animation
		{
		}

        public static void RunWithoutAnimation(Action fragmentTransitionCommand)
        {
            FragmentBackAnimationDisabled = true;
            try
            {
                fragmentTransitionCommand?.Invoke();
            }
            finally
            {
                FragmentBackAnimationDisabled = false;
            }
        }
    }
}
