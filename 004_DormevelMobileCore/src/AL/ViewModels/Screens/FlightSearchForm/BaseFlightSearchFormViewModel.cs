/*
 * Shared base for flight search form screens, building display text and dialogs from the
 * SearchWizardNavigationParameter the screen was opened with. Dates and locations are turned into
 * labels, and the date format depends on the parameter's InputFlow. The short-stay warning builds
 * a sentence that lists each location with its stay length and offers three choices. The
 * open-screen analytics event uses a flag stored on the parameter so it fires once. The search
 * wizard and the analytics tracker are resolved from the IoC container on first use.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using System.Text;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Dialogs;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm
{
    public abstract class BaseFlightSearchFormViewModel : BaseScreenViewModel<SearchWizardNavigationParameter>
    {
        private ISearchWizard _searchWizard;
        private IAnalyticsTracker _analyticsTracker;

        /// <summary>
        /// Fixed at 3, so FlexibleDatesPartText is "±3" and a flexible date reads as the formatted
        /// date followed by " ±3".
        /// </summary>
        public int DefaultFlexibleDays => 3;

        public string FlexibleDatesPartText => $"±{DefaultFlexibleDays}";

        /// <summary>
        /// Resolved from the container on first access and cached in the field from then on; the
        /// tracker below works the same way.
        /// </summary>
        protected ISearchWizard SearchWizard => _searchWizard ?? (_searchWizard = App.IoCContainer.Resolve<ISearchWizard>());

        protected IAnalyticsTracker AnalyticsTracker => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>());

        protected void ShowAlert(string title, string message)
        {
            // AlertHelper takes the message before the title; the callback does nothing.
            AlertHelper.ShowOkDialog(message, title, AppStrings.Message_Ok, () => { });
        }

        protected string GetLocationText(GeoLocationModel locationModel)
        {
            // A null location gives empty text. A city shows its MetroID in brackets and any other
            // location shows its LocationID, and a null part becomes empty: a city with ShortName
            // null and MetroID "M" gives " (M)".
            if (locationModel == null)
            {
                return string.Empty;
            }
            if (locationModel.IsCity)
            {
                return (locationModel.ShortName ?? string.Empty) + " (" + (locationModel.MetroID ?? string.Empty) + ")";
            }
            return (locationModel.ShortName ?? string.Empty) + " (" + (locationModel.LocationID ?? string.Empty) + ")";
        }

        protected virtual string GetFormattedDate(DateTime date, bool isFlexibleDate, bool useDayLiteral)
        {
            // DateTime.MinValue is treated as no date chosen and shown as empty text.
            if (date == DateTime.MinValue)
            {
                return string.Empty;
            }

            // In the change-dates flow, isFlexibleDate and useDayLiteral are ignored and the
            // overridable change-dates format is used instead.
            if (NavigationParameter.InputFlow == FlowType.ChangeDates)
            {
                return GetFormattedChangeDates(date);
            }
            if (isFlexibleDate)
            {
                return date.FormattedDate(useDayLiteral) + " " + FlexibleDatesPartText;
            }
            return date.FormattedDate(useDayLiteral);
        }

        /// <summary>
        /// By default the year may appear in the text; subclasses can override this.
        /// </summary>
        protected virtual string GetFormattedChangeDates(DateTime date) => date.FormattedDateAllowingYear();

        protected void ShowShortStayWarning(List<GeoLocationModel> locationModels, List<double> stayDurationHrsEstList, Action positiveAction)
        {
            // A null list shows no dialog at all. An empty list still shows it, with an empty
            // location part in the message.
            if (locationModels == null)
            {
                return;
            }
            var options = new List<DialogOption>();
            // This option sets no OptionAction, so choosing it never calls positiveAction.
            options.Add(new DialogOption
            {
                Title = AppStrings.SearchWizard_DatesInputScreen_ShortStayWarningFix,
                Kind = DialogOptionKind.Positive,
            });
            options.Add(new DialogOption
            {
                Title = AppStrings.SearchWizard_DatesInputScreen_ShortStayWarningYesKeepDates,
                OptionAction = positiveAction,
                Kind = DialogOptionKind.Negative
            });
            // This option runs positiveAction like the previous one and then tells the wizard to
            // stop showing this warning; positiveAction may be null here because of the
            // null-conditional call.
            options.Add(new DialogOption
            {
                Title = AppStrings.SearchWizard_DatesInputScreen_ShortStayWarningYesDntShow,
                OptionAction = () =>
                {
                    positiveAction?.Invoke();
                    SearchWizard.DoNotShowShortStayWarning();
                },
                Kind = DialogOptionKind.Negative
            });
            var locationWithDurationForm = GetLocationWithDurationFormatted(locationModels, stayDurationHrsEstList);
            var message = string.Format(AppStrings.SearchWizard_DatesInputScreen_ShortStayWarningMsg, locationWithDurationForm);
            AlertHelper.ShowOptionsDialog(message, AppStrings.SearchWizard_DatesInputScreen_ShortStayWarningTitle, options);
        }

        /// <summary>
        /// Locations and durations are paired by index, so stayDurationHrsEstList needs at least as
        /// many entries as locationModels. With three locations, the first entry is followed by the
        /// comma separator, the second by the "and" separator and the last by nothing; with two,
        /// only "and" is used; with one, no separator.
        /// </summary>
        private string GetLocationWithDurationFormatted(List<GeoLocationModel> locationModels, List<double> stayDurationHrsEstList)
        {
            var builder = new StringBuilder();
            for (var i = 0; i < locationModels.Count; i++)
            {
                builder.Append(string.Format(AppStrings.SearchWizard_DatesInputScreen_ShortStayWarningInFor,
                    GetLocationText(locationModels[i]), stayDurationHrsEstList[i].GetShortStayDurationText()));
                if (i != locationModels.Count - 1)
                {
                    if (i == locationModels.Count - 2)
                    {
                        builder.Append(AppStrings.Separator_And);
                        continue;
                    }
                    builder.Append(AppStrings.Separator_Comma);
                }
            }
            return builder.ToString();
        }

        protected void OnScreenOpenedAnalytics()
        {
            // The flag lives on the navigation parameter, so the open event is tracked once per
            // parameter even if the screen opens again. It is set before tracking.
            if(NavigationParameter.OpenEventTracked)
            {
                return;
            }
            NavigationParameter.OpenEventTracked = true;
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FlightSearch.OpenSearchForm, OpenSearchFormParams(NavigationParameter?.AnalyticsScreenSource));
        }

        private Dictionary<string, string> OpenSearchFormParams(string screenSource)
        {
            // A null or empty source is reported as the common None value.
            var source = string.IsNullOrEmpty(screenSource) ? GlobalConstants.AnalyticsCommonValues.None : screenSource;
            return new Dictionary<string, string>
            {
                { GlobalConstants.AnalyticsEvents.FlightSearch.OpenSearchFormSourceKey, source }
            };
        }
    }
}
