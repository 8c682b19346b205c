/*
 * Utility contracts for a host container with a connectivity indicator, a loading spinner, local
 * notifications, runtime permissions, key-value preferences and text files. Each interface puts
 * platform calls behind a set of methods, so code can depend on the contract instead of the
 * concrete helper.
 */
using AndroidX.Activity.Result;
using AndroidX.Fragment.App;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Utils.Enums;
using System;

namespace Dormevel.Mobile.Droid.AL.Utils.Contracts
{
	/// <summary>
	/// Contract should be implemented by app main container.
	/// ConnectivityIndicator will be overlaid over it's content.
	/// </summary>
	public interface IConnectivityIndicatorContainer
	{
		ConnectivityIndicator ConnectivityIndicator { get; }
	}

	public interface ILoaderContainer
	{
		/// <summary>
		/// The cancel caption and cancel callback both default to null, so a call may pass only the
		/// message.
		/// </summary>
		void ShowSpinner(string message, string cancelCaption = null, System.Action cancelCallback = null);

		void HideSpinner();
	}

	public interface INotificationUtils
	{
		/// <summary>
		/// All three show methods share the same defaults: id 0, no intent and no fire date.
		/// RemoveNotification takes the same id.
		/// </summary>
		void ShowTextNotification(
			string title, string message, int id = 0, Intent intent = null, DateTime? fireDate = null);

		void ShowBigTextNotification(string title, string largeText, string summaryText,
			int id = 0, Intent intent = null, DateTime? fireDate = null);

		void ShowImageNotification(string title, int imageResourceId, string summaryText,
			int id = 0, Intent intent = null, DateTime? fireDate = null);

		void RemoveNotification(int id);
	}

	public interface IPermissionUtils
	{
		bool VerifyPermission(Permission permission);

		bool VerifyPermissions(Permission[] permissions);

		bool CheckPermission(Activity activity, string permission);

		void RequestPermission(Activity activity,
			Android.Views.View layout, string permission, PermissionRequestType requestType,
			string message, string actionTitle);

		void RequestPermissions(Activity activity,
			Android.Views.View layout, string[] permissions, PermissionRequestType requestType,
			string message, string actionTitle);

        /// <summary>
        /// The Fragment overloads take an ActivityResultLauncher instead of a layout and a
        /// PermissionRequestType, so the result comes back through that launcher.
        /// </summary>
        void RequestPermission(Fragment fragment, ActivityResultLauncher resultLauncher, string permission, string message, string actionTitle);

        void RequestPermissions(Fragment fragment, ActivityResultLauncher resultLauncher, string[] permissions, string message, string actionTitle);
    }

	/// <summary>
	/// Abstracts SharedPreferences, only String type supported.
	/// </summary>
	public interface IPreferenceUtils
	{
		/// <summary>
		/// Indexer for string values by key, alongside typed getters that each take a default for a
		/// missing key.
		/// </summary>
		string this[string key] { get; set; }

		bool Contains(string key);

		string GetString(string key, string defaultValue = null);

		bool GetBool(string key, bool defaultValue = false);

		int GetInt(string key, int defaultValue = 0);

		float GetFloat(string key, float defaultValue = 0);

		long GetLong(string key, long defaultValue = 0);

		void SetString(string key, string value);

		void SetBool(string key, bool value);

		void SetInt(string key, int value);

		void SetFloat(string key, float value);

		void SetLong(string key, long value);

		void Clear();
	}

	public interface IFileUtils
	{
		/// <summary>
		/// The write methods return a bool success flag, while LoadFile returns the content as a
		/// string.
		/// </summary>
		bool SaveFile(string filename, string content);

		bool AppendToFile(string filename, string contents);

		string LoadFile(string filename);
	}
}
