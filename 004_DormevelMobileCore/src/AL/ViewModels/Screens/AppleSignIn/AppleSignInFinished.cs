using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.AppleSignIn
{
	/// <summary>
	/// Outcome of the Apple sign-in screen, kept by the AppleCustom provider until the auth
	/// screen pops it.
	/// </summary>
	public sealed class AppleSignInFinished
	{
		public enum Status
		{
			Cancelled,
			Success,
			Error
		}

		public Status AuthStatus { get; }

		public AppleSignInResponse Response { get; }

		public Exception Exception { get; }

		public AppleSignInFinished(Status authStatus, AppleSignInResponse response = null, Exception exception = null)
		{
			AuthStatus = authStatus;
			Response = response;
			Exception = exception;
		}
	}

	/// <summary>
	/// JSON page the API shows at the sign-in redirect URI.
	/// </summary>
	public sealed class AppleSignInResponse
	{
		public string AuthorizationCode { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }

		public string Error { get; set; }
	}
}
