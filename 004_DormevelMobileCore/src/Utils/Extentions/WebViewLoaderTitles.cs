/*
 * Picks the loader text for a web view from what opened it, using the default resource text when
 * no specific text applies.
 */
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.Utils.Extentions
{
	public static class WebViewLoaderTitles
    {
        public static string GetTitle(this WebViewInitiator initiator)
        {
            switch (initiator)
            {
                case WebViewInitiator.NotSpecified:
                    return AppStrings.WebView_LoaderText_Default;
                case WebViewInitiator.SearchFlights:
                    // These three initiators get an empty loader text; any value not listed falls
                    // through to the default text below.
                    return "";
                case WebViewInitiator.HotDeal:
                    return "";
                case WebViewInitiator.PastSearch:
                    return "";
            }

            return AppStrings.WebView_LoaderText_Default;
        }
    }
}
