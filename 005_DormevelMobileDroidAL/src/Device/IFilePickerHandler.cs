/*
 * A callback that receives the activity, the chosen file's Uri and an opened stream once a file
 * has been picked.
 */
using System;
using System.IO;
using Android.App;
using Android.Database;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using AndroidX.Fragment.App;
using Android.Util;

namespace Dormevel.Mobile.Droid.AL.Device
{
	public interface IFilePickerHandler
	{
		void OnFilePicked(Activity activity, Android.Net.Uri uri, Stream stream);
	}
}
