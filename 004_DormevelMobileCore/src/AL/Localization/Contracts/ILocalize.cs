/*
 * Exposes the current culture as a CultureInfo, a name and a supported-language code, and raises
 * OnLocaleChanged when the locale changes.
 */
using System;
using System.Globalization;
using BRIRIBEX.Web.ApiMessaging.Models.Content;

namespace Dormevel.Mobile.Core.AL.Localization.Contracts
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();

        string GetCurrentCultureName();

        SupportedLanguages GetCurrentCultureCode();

        event EventHandler OnLocaleChanged;
    }
}
