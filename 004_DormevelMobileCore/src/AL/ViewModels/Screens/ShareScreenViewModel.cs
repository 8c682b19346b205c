/*
 * Shares a whole order or one flight of it by phone and email. OrderId and LegNumber are set by
 * the caller before Init. A null LegNumber means the whole trip; otherwise it means a single
 * flight, and that choice selects the header and result texts. The validation methods return an
 * empty string when input is acceptable and an error text otherwise. ShareTrip splits the email
 * list, calls the shared-trip manager and builds the message shown to the user.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using BRIRIBEX.Cms.CmsDBClient.HelperObjects;
using BRIRIBEX.Web.ApiMessaging.Messages;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{

    public class ShareScreenViewModel : BaseScreenViewModel
    {
        private readonly ISharedTripManager _sharedTripManager;
        private readonly IOrderManager _orderManager;
        private readonly IAuthenticationManager _authenticationManager;
        private readonly IContentManager _contentManager;
        private string _routeTitle;
        /// <summary>
        /// Both must be set before Init and ShareTrip, which pass them straight to the managers.
        /// </summary>
        public string OrderId;
        public int? LegNumber;

        public string ShareEntireTripContent => _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_ShareTrip_Header);

        public string ShareFlightContent => _contentManager.GetStringValue(MobileTopicKeyEnum.Mobile_ShareFlight_Header);

        public string ScreenTitle
        {
            get
            {
                if (!LegNumber.HasValue)
                {
                    return $"{AppStrings.ShareScreen_Trip_Header_Title} {_routeTitle}";
                }

                return $"{AppStrings.ShareScreen_Flight_Header_Title} {_routeTitle}";
            }
        }

        public ShareScreenViewModel(ISharedTripManager sharedTripManager,
                                    IOrderManager orderManager,
                                    IContentManager contentManager,
                                    IAuthenticationManager authenticationManager)
        {
            _sharedTripManager = sharedTripManager;
            _orderManager = orderManager;
            _contentManager = contentManager;
            _authenticationManager = authenticationManager;
        }

        public virtual void Init()
        {
            // _routeTitle is empty until this runs, so ScreenTitle shows only the header text
            // before Init.
            _routeTitle = _orderManager.GetRouteTitle(OrderId, LegNumber);
        }

        public Task<string> ShareTrip(string phoneNumber, string emails)
        {
            // Exceptions from the manager are not caught here; they fault the returned task.
            return Task.Run(async () =>
            {
                var emailsArray = GetEmailsForSharing(emails);

                ShareTripResponse response = await _sharedTripManager.ShareTrip(OrderId, LegNumber, phoneNumber, emailsArray).ConfigureAwait(false);

                StringBuilder message = new StringBuilder(LegNumber.HasValue ? AppStrings.ShareScreen_ShareFlight_Success_Text : AppStrings.ShareScreen_ShareTrip_Success_Text);

                // Already-shared addresses are appended after a newline and separated by ",\n";
                // for example, entries A and B fill the format placeholder with "A,\nB".
                if (response.AlreadySharedWithEmails != null && response.AlreadySharedWithEmails.Any())
                {
                    string addedEmails = string.Join(",\n", response.AlreadySharedWithEmails);

                    message.Append("\n");

                    message.Append(string.Format(LegNumber.HasValue ? AppStrings.ShareScreen_AlreadySharedFlight_Emails_Text : AppStrings.ShareScreen_AlreadySharedTrip_Emails_Text, addedEmails));
                }

                return message.ToString();
            });
        }

        public string ValidateEmails(string emails)
        {
            if (string.IsNullOrWhiteSpace(emails))
            {
                return AppStrings.Error_Email_Empty;
            }

            // The own-address check is case-insensitive and skipped when no user is known. An
            // exact match gives the single-email message. A substring match gives the list
            // message, which also triggers when the user's address appears inside a longer entry.
            var currentUserEmail = _authenticationManager.User?.Username;
            if (!string.IsNullOrEmpty(currentUserEmail))
            {
                var inputEmail = emails.Trim().ToLowerInvariant();

                if (inputEmail.Equals(currentUserEmail.ToLowerInvariant()))
                {
                    return AppStrings.ShareScreen_OwnSingleEmailValidation_Message;
                }

                if (inputEmail.Contains(currentUserEmail.ToLowerInvariant()))
                {
                    return AppStrings.ShareScreen_OwnInListOfemailsValidation_Message;
                }
            }

            // Any remaining format checking is left to ValidationUtils.IsEmails; an empty return
            // means valid.
            if (ValidationUtils.IsEmails(emails))
            {
                return string.Empty;
            }

            return AppStrings.ShareScreen_Error_EmailsInput_InvalidEmail;
        }

        public string ValidatePhoneNumber(string phone)
        {
            // The phone is optional: null or empty counts as valid.
            if (string.IsNullOrEmpty(phone) || ValidationUtils.IsPhone(phone))
            {
                return string.Empty;
            }

            return AppStrings.Error_ContactPhone_Invalid;
        }

        public string[] GetEmailsForSharing(string emails)
        {
            if (string.IsNullOrEmpty(emails))
            {
                return new string[0];
            }

            // Entries are split on commas and trimmed, and empty entries are kept; for example,
            // "A, ,B" gives ["A", "", "B"].
            return emails.Split(',').Select(e => e.Trim()).ToArray();
        }
    }
}
