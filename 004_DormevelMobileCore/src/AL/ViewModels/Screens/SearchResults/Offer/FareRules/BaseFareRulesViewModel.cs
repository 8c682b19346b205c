/*
 * Loads fare rules for an offer screen on a background task and turns them into display blocks,
 * with three plain data holders that the view binds to. InitData runs the steps in order: the
 * subclass reads its navigation parameter, then fetches the response, the response state is
 * checked, and only then does the translator fill the blocks. A bad itinerary state shows an error
 * dialog and subscribes to OfferErrorOptionSelected, so that the user's choice navigates back.
 * Exceptions are logged and shown as a generic error, and OfferDetailsFareRulesObtained is
 * published whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Messages;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.FareRules
{
    public abstract class BaseFareRulesViewModel<TNavParam> : BaseScreenViewModel<TNavParam>,
        ISubscriber<OfferErrorOptionSelected>
        where TNavParam : class
    {
        /// <summary>
        /// Set once the response arrives in InitData, then read by IsInvalidItineraryState and
        /// TranslateResult in that order.
        /// </summary>
        private AirItineraryFareRulesNativeApiResponse _response;
        private readonly FareRulesTranslator _fareRulesTranslator;
        private ErrorFactoryHub _errorsFactory;

        public FareRulesGeneralViewModel CancellationBlock { get; private set; }
        public FareRulesGeneralViewModel DatesChangeBlock { get; private set; }
        public FareRulesGeneralViewModel VeryImportantBlock { get; private set; }

        /// <summary>
        /// Upper-cased with the invariant culture, so the result does not depend on the device
        /// locale.
        /// </summary>
        public string ScreenTitle => AppStrings.Offer_Menu_FareRules.ToUpperInvariant();

        public string FateDetailsTitle => AppStrings.Offer_FareDetails_Title;
        public List<FareDatailsItemViewModel> FareDetails { get; private set; }

        private readonly string _caller = "BaseFareRulesViewModel";

        protected BaseFareRulesViewModel(FareRulesTranslator fareRulesTranslator)
        {
            _fareRulesTranslator = fareRulesTranslator;
        }

        /// <summary>
        /// Removes every subscription of this instance, including the one added when an error
        /// dialog was shown.
        /// </summary>
        public override void ViewDestroy()
        {
            base.ViewDestroy();
            EventHub.Unsubscribe(this);
        }

        public void HandleEvent(OfferErrorOptionSelected message)
        {
            // Unsubscribing first means a repeated message cannot trigger a second back
            // navigation.
            EventHub.Unsubscribe<OfferErrorOptionSelected>(this);
            NavigateBack();
        }

        public void InitData()
        {
            // Runs on a thread pool thread, and ConfigureAwait(false) keeps the continuation off
            // the caller's context, so the block properties are assigned from a background thread.
            Task.Run(async () =>
            {
                try
                {
                    ExtractNavigationParameter();
                    _response = await GetFareRulesResponse().ConfigureAwait(false);
                    // Returning here skips translation, so the blocks and FareDetails stay null
                    // while the error dialog is shown.
                    if(IsInvalidItineraryState())
                        return;
                    TranslateResult();
                }
                catch (Exception ex)
                {
                    Logger.Error(_caller, ex.Message, ex);
                    ShowSomethingWentWrong(NavigateBack, ex);
                }
                finally
                {
                    // Published even on failure or an invalid state, so listeners always learn
                    // that loading has ended.
                    EventHub.Publish(new OfferDetailsFareRulesObtained());
                }
            });
        }

        protected abstract OfferType ErrorsFactoryOfferType { get; }

        /// <summary>
        /// Resolved from the container on first use only and cached after that.
        /// </summary>
        private ErrorFactoryHub ErrorsFactory => _errorsFactory ?? (_errorsFactory =
                                                     App.IoCContainer.Resolve<ErrorFactoryHub>());

        protected abstract void ExtractNavigationParameter();
        protected abstract Task<AirItineraryFareRulesNativeApiResponse> GetFareRulesResponse();

        private bool IsInvalidItineraryState()
        {
            // A null response becomes an exception that the catch in InitData turns into the
            // generic error dialog.
            if (_response == null)
                throw new DormevelException(nameof(_response));

            BaseDialogViewModel errorDialog;
            // Only these three states can produce a dialog; if the factory returns null for one of
            // them, the method falls through to false and translation still runs.
            switch (_response.State)
            {
                case AirItineraryState.CacheKeyExpired:
                case AirItineraryState.SoldOut:
                case AirItineraryState.ItnyNotAvailable:
                    errorDialog = ErrorsFactory
                        .GetDialogViewModel(new ErrorCreationParams
                        {
                            State = _response.State,
                            OfferType = ErrorsFactoryOfferType
                        });
                    if (errorDialog != null)
                    {
                        // Subscribed before the dialog is shown so the option picked in it reaches
                        // HandleEvent.
                        EventHub.Subscribe<OfferErrorOptionSelected>(this);
                        ShowAlert(errorDialog);
                        return true;
                    }

                    break;
            }

            return false;
        }

        private void ShowAlert(BaseDialogViewModel alertViewModel)
        {
            Navigator.NavigateTo(new DialogNavigationPoint(alertViewModel));
        }

        private void TranslateResult()
        {
            // Must run before the getters below, which read what the translator built from this
            // response.
            _fareRulesTranslator.TranslateFromResponse(_response);
            CancellationBlock = _fareRulesTranslator.GetCancellationBlock();
            DatesChangeBlock = _fareRulesTranslator.GetDatesChangeBlock();
            VeryImportantBlock = _fareRulesTranslator.GetVeryImportantBlock();
            FareDetails = _fareRulesTranslator.GetFareDetails();
        }
    }

    public class FareDatailsItemViewModel
    {
        /// <summary>
        /// For example, AirlineCode "XY" gives the icon name "cXY", and a null code gives just "c".
        /// </summary>
        public string IconName => "c" + AirlineCode;
        public string AirlineCode;
        public string AirlineName;
        public FareRulesAuxiliaryViewModel AuxiliaryViewModel;
        public List<FareRuleViewModel> Rules;
    }

    public class FareRulesAuxiliaryViewModel
    {
        public string TravelRouteLabel => AppStrings.Offer_FareRules_TravelRoute_Title;
        public List<string> TravelRouteValue;
        public string FareBasisLabel => AppStrings.Offer_FareRules_FareBasis_Title;
        public string FareBasisValue;
        public string BookingCodeLabel => AppStrings.Offer_FareRules_BookingCode_Title;
        public string BookingCodeValue;
    }

    public class FareRulesGeneralViewModel
    {
        /// <summary>
        /// The icon shows only when IconName is neither null nor empty.
        /// </summary>
        public bool ShowIcon => !string.IsNullOrEmpty(IconName);

        public string TitleText;
        public string TitleTextColor;
        public string DescriptionText;
        public string IconName;
        public string ValueText;
        public string ValueTextColor;
    }
}
