/*
 * Uses reflection to fill properties marked with ViewOutletAttribute, assigning each the view
 * found by its id under a root view. The three extension overloads choose the root: the view
 * itself, the fragment's View, or the activity's content frame. A null owner or root throws
 * ArgumentNullException.
 */
using System;
using System.Linq;
using System.Reflection;
using AndroidX.Fragment.App;
using Android.Views;

namespace Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver
{
    public static class ViewOutletResolver
    {
        public static void Resolve(this Android.Views.View view) => Resolve(view, view);

        /// <summary>
        /// A fragment's View is null before its view is created, so calling this too early throws
        /// ArgumentNullException.
        /// </summary>
        public static void Resolve(this Fragment fragment) => Resolve(fragment, fragment.View);

        public static void Resolve(this Android.App.Activity activity) => Resolve(activity, activity.FindViewById(Android.Resource.Id.Content));

        public static void Resolve(object owner, View rootView)
        {
            if (owner == null) throw new ArgumentNullException(nameof(owner));
            if (rootView == null) throw new ArgumentNullException(nameof(rootView));

            // Both public and non-public instance properties are scanned.
            var ownerProperties = owner.GetType().GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            foreach (var property in ownerProperties)
            {
                if (property.GetCustomAttributes(typeof(ViewOutletAttribute), false).FirstOrDefault() is ViewOutletAttribute outletAttribute)
                {
                    // An id that is not found assigns null. A property type that cannot hold the
                    // found view makes SetValue throw.
                    property.SetValue(owner, rootView.FindViewById(outletAttribute.Id));
                }
            }
        }
    }
}
