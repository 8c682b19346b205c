/*
 * State for an empty-screen placeholder. The image comes from the screen type's resource file name
 * attribute, and the text and background defaults are filled in. The placeholder starts Hidden,
 * and owners attach tap actions and change Status.
 */
using System;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.CommonAttributes;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
	public class EmptyStateViewModel : IDisposable
	{
		public Action MiddleButtonTap;
		public Action BottomButtonTap;

		public EmptyStateViewModel(ScreenType screenType)
		{
			// Null when the screen type carries no resource file name attribute.
			ScreenImage = EnumAttributeCacher.Instance
				 .Get<ScreenType, ResourceFileNameAttribute>(screenType)?.Name;

			Status = EmptyStateStatus.Hidden;
			MiddleButtonText = AppStrings.SignInLess_SearchFlights_Text;
			BottomText = AppStrings.AlredyHaveAccount;
			BottomButtonText = AppStrings.EmptyState_BottomButtonText;
			ScreenBackgroundImage = "bg_clouds_grey";
		}

		public string MiddleText { get; set; }
		public string MiddleButtonText { get; set; }

		public bool AlwaysHideMiddleButton { get; set; }

		public string BottomText { get; set; }
		public string BottomButtonText { get; set; }

		public EmptyStateStatus Status { get; set; }

		public string ScreenImage { get; set; }
		public string ScreenBackgroundImage { get; set; }

		#region Dispose

		private bool _disposed;

		/// <summary>
		/// Repeated calls are ignored. Clearing the tap delegates releases the handlers they
		/// reference.
		/// </summary>
		public void Dispose()
		{
			if (_disposed)
			{
				return;
			}

			MiddleButtonTap = null;
			BottomButtonTap = null;

			_disposed = true;
		}

		#endregion
	}
}
