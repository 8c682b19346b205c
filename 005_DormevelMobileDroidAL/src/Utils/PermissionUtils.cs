/*
 * Checks and requests Android runtime permissions for either an activity or a fragment. The
 * request methods sort the asked permissions by whether the system says a rationale should be
 * shown. If any need one, a snackbar with an action button appears, and only those permissions are
 * requested when the button is tapped; otherwise all of them are requested at once. The activity
 * variant reports results through the request code, and the fragment variant through the supplied
 * result launcher.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Dormevel.Mobile.Droid.AL.Utils.Enums;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Utils.Contracts;
using System;
using System.Linq;
using AndroidX.Activity.Result;
using AndroidX.Core.Content;
using AndroidX.Core.App;
using AndroidX.Fragment.App;
using System.Collections.Generic;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public sealed class PermissionUtils : IPermissionUtils
    {
        private readonly ILogger _logger;

        public PermissionUtils(ILogger logger)
        {
            _logger = logger;
        }

        public bool VerifyPermission(Permission permission)
        {
            return permission == Permission.Granted;
        }

        public bool VerifyPermissions(Permission[] permissions)
        {
            // An empty array counts as not verified. For example, [Granted, Denied] gives false
            // and [Granted] gives true.
            return permissions.Length >= 1 && permissions.All(result => result == Permission.Granted);
        }

        public bool CheckPermission(Activity activity, string permission)
        {
            // A missing activity or a blank permission name returns false without calling into the
            // system.
            if (activity == null || string.IsNullOrEmpty(permission))
                return false;
            var result = ContextCompat.CheckSelfPermission(activity, permission);
            return result == Permission.Granted;
        }

        public void RequestPermission(Activity activity, View layout, string permission, PermissionRequestType requestType, string message, string actionTitle)
        {
            // The single-permission overloads wrap the name in a one-element array and reuse the
            // plural logic.
            RequestPermissions(activity, layout, new[] { permission }, requestType, message, actionTitle);
        }

        public void RequestPermissions(Activity activity, View layout, string[] permissions, PermissionRequestType requestType, string message, string actionTitle)
        {
            try
            {
                List<string> permissionsToRequestInSnack = new List<string>();
                foreach (var permission in permissions)
                {
                    // ShouldShowRequestPermissionRationale is true when the user has denied the
                    // permission before without choosing not to be asked again. Those permissions
                    // are the ones that get the explanatory snackbar.
                    if (ActivityCompat.ShouldShowRequestPermissionRationale(activity, permission))
                    {
                        permissionsToRequestInSnack.Add(permission);
                    }
                }
                if (permissionsToRequestInSnack.Count > 0)
                {
                     // If layout is null, ShowSnackAction returns without showing anything, so
                     // nothing is requested in this branch.
                     AlertUtils.ShowSnackAction(layout, message, actionTitle, (view) =>
                     {
                         // The integer value of the request type becomes the request code that
                         // comes back with the results, which lets the caller tell requests apart.
                         ActivityCompat.RequestPermissions(activity, permissionsToRequestInSnack.ToArray(), (int)requestType);
                     });
                } else
                {
                    ActivityCompat.RequestPermissions(activity, permissions, (int)requestType);
                }
                
            }
            catch (Exception ex)
            {
                 // Any failure is logged and swallowed, so the caller gets no exception and the
                 // request may not have been made.
                 _logger.Error("PermissionUtils.RequestPermission()", ex.Message, ex);
            }
        }

        public void RequestPermission(Fragment fragment, ActivityResultLauncher resultLauncher, string permission, string message, string actionTitle)
        {
            RequestPermissions(fragment, resultLauncher, new[] { permission }, message, actionTitle);
        }

        public void RequestPermissions(Fragment fragment, ActivityResultLauncher resultLauncher, string[] permissions, string message, string actionTitle)
        {
            try
            {
                List<string> permissionsToRequestInSnack = new List<string>();
                foreach (var permission in permissions)
                {
                    if (fragment.ShouldShowRequestPermissionRationale(permission))
            {
                        permissionsToRequestInSnack.Add(permission);
                    }
                }
                if (permissionsToRequestInSnack.Count > 0)
                {
                    // The snackbar is attached to the fragment's root view, and the launcher runs
                    // only when the user taps the action.
                    AlertUtils.ShowSnackAction(fragment.View, message, actionTitle, (view) =>
                    {
                        resultLauncher.Launch(permissionsToRequestInSnack.ToArray());
                    });
                }
                else
                {
                    resultLauncher.Launch(permissions);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("PermissionUtils.RequestPermission()", ex.Message, ex);
            }
        }
    }
}
