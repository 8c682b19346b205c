/*
 * Reports the device language as one of three supported languages and relays system locale-change
 * broadcasts. GetCurrentCultureName and GetCurrentCultureCode match Java's default locale language
 * against FR and then DE in the same way. They fall back to EN when nothing matches or when
 * reading the locale throws. OnReceive raises OnLocaleChanged only for the locale-changed action,
 * and like any BroadcastReceiver it is called only once registered with Android.
 */
using System;
using System.Globalization;
using Android.Content;
using Android.Content.PM;
using Dormevel.Mobile.Core.AL.Localization.Contracts;

namespace Dormevel.Mobile.Droid.AL.Localization
{
    public class Localize : BroadcastReceiver, ILocalize
    {
        /// <summary>
        /// Starts with an empty handler, so the event can be raised even when no one has
        /// subscribed.
        /// </summary>
        public event EventHandler OnLocaleChanged = (sender, args) => { };

        /// <summary>
        /// Returns an English culture whatever the device locale is; unlike the two methods below,
        /// it does not read the locale.
        /// </summary>
        public CultureInfo GetCurrentCultureInfo()
        {
            return new CultureInfo("en");
        }

        public string GetCurrentCultureName()
        {
            try
            {
                // Only the language part of the locale is matched as a substring, so "fr_FR" or
                // "fr-CA" give fr. French is tested before German, so the first match wins and
                // anything unmatched becomes en.
                var ietfLanguageTag = Java.Util.Locale.Default.Language.Replace("-", "").Replace("_", "");
                if (ietfLanguageTag.IndexOf(BRIRIBEX.Web.ApiMessaging.Models.Content.SupportedLanguages.FR.ToString(), StringComparison.CurrentCultureIgnoreCase) > -1) 
                {
                    return BRIRIBEX.Web.ApiMessaging.Models.Content.SupportedLanguages.FR.ToString();
                }

                if (ietfLanguageTag.IndexOf(BRIRIBEX.Web.ApiMessaging.Models.Content.SupportedLanguages.DE.ToString(), StringComparison.CurrentCultureIgnoreCase) > -1)
                {
                    return BRIRIBEX.Web.ApiMessaging.Models.Content.SupportedLanguages.DE.ToString();
                }

                return BRIRIBEX.Web.ApiMessaging.Models.Content.SupportedLanguages.EN.ToString();
            }
            catch (Exception)
            {
                return BRIRIBEX.Web.ApiMessaging.Models.Content.SupportedLanguages.EN.ToString();
            }
        }

        /// <summary>
        /// Makes the same decision as GetCurrentCultureName but returns the enum value itself; for
        /// example, language "de" gives DE. The two methods must stay in step, or the name and the
        /// code would disagree.
        /// </summary>
        public BRIRIBEX.Web.ApiMessaging.Models.Content.SupportedLanguages GetCurrentCultureCode()
        {
            try
            {
                var ietfLanguageTag = Java.Util.Locale.Default.Language.Replace("-", "").Replace("_", "");
                if (ietfLanguageTag.IndexOf(BRIRIBEX.Web.ApiMessaging.Models.Content.SupportedLanguages.FR.ToString(), StringComparison.CurrentCultureIgnoreCase) > -1)
                {
                    return BRIRIBEX.Web.ApiMessaging.Models.Content.SupportedLanguages.FR;
                }

                if (ietfLanguageTag.IndexOf(BRIRIBEX.Web.ApiMessaging.Models.Content.SupportedLanguages.DE.ToString(), StringComparison.CurrentCultureIgnoreCase) > -1)
                {
                    return BRIRIBEX.Web.ApiMessaging.Models.Content.SupportedLanguages.DE;
                }

                return BRIRIBEX.Web.ApiMessaging.Models.Content.SupportedLanguages.EN;
            }
            catch (Exception)
            {
                return BRIRIBEX.Web.ApiMessaging.Models.Content.SupportedLanguages.EN;
            }
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // Other broadcast actions are ignored. Subscribers get EventArgs.Empty and must call
            // the methods above to learn the new language.
            if (intent.Action == Intent.ActionLocaleChanged && OnLocaleChanged != null)
            {
                OnLocaleChanged(this, EventArgs.Empty);
            }
        }
    }


}
