/*
 * Plain holders for a PIN authentication response: a message plus the email and refresh-token
 * flag.
 */
namespace Dormevel.Mobile.Core.BL.Auth.Models
{
	public class AuthenticationPinResult
	{
		public string Message { get; set; }

		public AuthenticationPinDataResult Data { get; set; }
	}

	public class AuthenticationPinDataResult
	{
		public string Email { get; set; }

		public bool RefreshToken { get; set; }
	}
}
