/*
 * Builds a new UserPersonModel and fills in eleven profile properties from an existing one.
 */
using BRIRIBEX.Web.Models.Users;

namespace Dormevel.Mobile.Core.BL.Data.Extensions
{
    public static class UserPersonModelExtensions
    {
        /// <summary>
        /// A null input returns null. Properties not listed get whatever a new UserPersonModel
        /// starts with, and reference-type values are shared, not deep-copied.
        /// </summary>
        public static UserPersonModel Copy(this UserPersonModel userModel)
        {
            if (userModel == null)
            {
                return null;
            }

            var newUserModel = new UserPersonModel
            {
                CountryId = userModel.CountryId,
                DateOfBirth = userModel.DateOfBirth,
                CurrencyId = userModel.CurrencyId,
                FirstName = userModel.FirstName,
                LanguageId = userModel.LanguageId,
                LastName = userModel.LastName,
                MiddleName = userModel.MiddleName,
                Prefix = userModel.Prefix,
                Suffix = userModel.Suffix,
                UserID = userModel.UserID,
                UserName = userModel.UserName
            };

            return newUserModel;
        }
    }
}
