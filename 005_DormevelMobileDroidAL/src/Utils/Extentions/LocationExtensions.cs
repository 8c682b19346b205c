/*
 * Opens a geo: URI for a location in any app that can handle it. If no app can, it shows an alert
 * saying maps are not installed. A null location does nothing.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using BRIRIBEX.Web.Models.Flights;
using Dormevel.Mobile.Core.Resources;
using Net = Android.Net;

namespace Dormevel.Mobile.Droid.AL.Utils.Extentions
{
    public static class LocationExtensions
    {
        public static void OpenMap(this GeoLocationModel location)
        {
            if (location == null)
                return;

            // The invariant culture keeps a dot as the decimal separator, for example
            // "geo:48.85,2.35", whatever the device locale.
            var uri = Net.Uri.Parse(string.Format(CultureInfo.InvariantCulture, "geo:{0},{1}", location.Latitude, location.Longitude));
            var intent = new Intent(Intent.ActionView, uri);

            // NewTask is required because the activity is started from the application context
            // rather than from an activity.
            intent.AddFlags(ActivityFlags.NewTask);

            // ResolveActivity returns null when no installed app handles geo URIs.
            if (intent.ResolveActivity(Application.Context.PackageManager) != null)
                Application.Context.StartActivity(intent);
            else
                App.IoCContainer.Resolve<Mobile.Core.Utils.Dialogs.Contracts.IAlertHelper>().ShowOkDialog(AppStrings.MapsNotInstalled, AppStrings.Information, AppStrings.Close.ToUpper());
        }
    }
}
