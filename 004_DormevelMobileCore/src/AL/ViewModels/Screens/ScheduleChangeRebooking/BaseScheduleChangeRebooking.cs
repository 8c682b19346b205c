/*
 * Provides the option-picking screens of a schedule-change rebooking flow, which share one
 * IScheduleChangeRebookingWizard. The base class builds the radio options when the view is created
 * and enables Continue once an option is selected. It then sends the wizard through IOrderManager
 * and reacts to the outcome flags by closing, starting a trip cancellation or showing an error.
 * ItineraryDisruptionViewModel records the chosen request type, then opens FlexibilityViewModel
 * with the same navigation parameter, shows an info alert or submits straight away.
 * FlexibilityViewModel records the chosen flexibility and an optional note, then submits.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.ScheduleChangeRebooking;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;

 namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.ScheduleChangeRebooking
{
    /// <summary>
    /// TValue is the type each option carries. Subclasses supply the options, the Continue action
    /// and the way to close once the request is done.
    /// </summary>
    public abstract class BaseScheduleChangeRebooking<TValue> : BaseScreenViewModel<ScheduleChangeRebookingNavigationParamenter>
    {
        private IOrderManager _orderManager;

        private ILoaderUtils _loaderUtils;

        private RadioButton<TValue> _selected;
        
        public abstract string Title { get; }
        
        public abstract string Description { get; }
        
        public abstract void OnContinueButtonClick();

        protected abstract RadioButton<TValue>[] GetVariants();

        protected abstract void CloseRebooking(ScheduleChangeRebookingOutcome outcome);
        
        /// <summary>
        /// Resolved from the container on first use and cached in the field, so later reads reuse
        /// the same instance.
        /// </summary>
        protected IOrderManager OrderManager => _orderManager ?? (_orderManager = App.IoCContainer.Resolve<IOrderManager>());
        
        private ILoaderUtils LoaderUtils => _loaderUtils ?? (_loaderUtils = App.IoCContainer.Resolve<ILoaderUtils>());
        
        protected IScheduleChangeRebookingWizard RebookingWizard { get; }
        
        /// <summary>
        /// Filled by GetVariants in ViewCreated and null until the view has been created.
        /// </summary>
        public RadioButton<TValue>[] Variants { get; private set; }

        public string ContinueButtonTitle => AppStrings.Message_Continue.ToUpper();

        /// <summary>
        /// True only while an option is chosen; the Selected setter raises this property's change
        /// notification.
        /// </summary>
        public bool ContinueButtonEnabled => Selected != null;

        public RadioButton<TValue> Selected
        {
            get => _selected;
            // Every assignment, including the same value or null, raises the ContinueButtonEnabled
            // change.
            set
            {
                _selected = value;
                
                OnSelectedVariant();
            }
        }
        
        protected BaseScheduleChangeRebooking(IScheduleChangeRebookingWizard rebookingWizard)
        {
            RebookingWizard = rebookingWizard;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();
            
            // Writes the field, not the property, so no change notification is raised here; the
            // options are rebuilt each time the view is created.
            _selected = null;
        
            Variants = GetVariants();
        }
        
        /// <summary>
        /// Checks that the API is reachable, shows the loader, sends the wizard, then branches on
        /// the outcome. The unreachable-API path and both exception paths report AttemptFailed for
        /// the wizard's order.
        /// </summary>
        protected async Task ProcessRebookingRequest()
        {
            try
            {
                ScheduleChangeRebookingOutcome outcome;

                var isApiReachable = await ConnectionHelper.CheckIsApiReachableWithAlarm();

                // With no API connection the attempt is marked failed before the loader is shown,
                // yet the finally block still calls Hide.
                if (!isApiReachable)
                {
                    RebookingWizard.AttemptFailed(RebookingWizard.OrderId);
                    return;
                }
                
                LoaderUtils.Show();
            
                outcome = await OrderManager.ProcessRebookingRequest(RebookingWizard);

                // Failure is tested first, so an outcome that has both Failure and
                // ClientCancelRequired only shows the error and never calls CloseRebooking.
                if (outcome.HasFlag(ScheduleChangeRebookingOutcome.Failure))
                {
                    AlertHelper.ShowOkDialog(AppStrings.Error_SomethingWentWrong_Message);
                }
                else if (outcome.HasFlag(ScheduleChangeRebookingOutcome.ClientCancelRequired))
                {
                    // The screen is closed before the cancellation flow starts; the order is
                    // looked up again by id after the request.
                    CloseRebooking(outcome);
                    
                    var order = OrderManager.Get(RebookingWizard.OrderId);
                    await App.IoCContainer.Resolve<TripCancellationStarter>().
                        Start(order, OwnerTypeEnum.Personal, true);
                }
                else
                {
                    CloseRebooking(outcome);
                }
            }
            catch (DormevelException e)
            {
                // The message of a DormevelException is shown to the user as-is. Any other
                // exception gets the generic text at line 122.
                Logger.Error(nameof(BaseScheduleChangeRebooking<TValue>), e.Message, e);
                
                AlertHelper.ShowOkDialog(e.Message);
                
                RebookingWizard.AttemptFailed(RebookingWizard.OrderId);
            }
            catch (System.Exception e)
            {
                Logger.Error(nameof(BaseScheduleChangeRebooking<TValue>), e.Message, e);
                
                AlertHelper.ShowOkDialog(AppStrings.Error_SomethingWentWrong_Message);
                
                RebookingWizard.AttemptFailed(RebookingWizard.OrderId);
            }
            finally
            {
                // Runs on every path, including the early return for an unreachable API.
                LoaderUtils.Hide();
            }
        }

        private void OnSelectedVariant()
        {
            RaisePropertyChanged(() => ContinueButtonEnabled);
        }
    }

    /// <summary>
    /// Each option's value is its own localized title, so the wizard's Flexibility receives the
    /// display text.
    /// </summary>
    public sealed class FlexibilityViewModel : BaseScheduleChangeRebooking<string>
    {
        public override string Title => AppStrings.ScheduleChangeRebooking_Flexibility_Title;

        public override string Description => AppStrings.ScheduleChangeRebooking_Flexibility_Description;
        
        public string SpecialRequestTitle => AppStrings.ScheduleChangeRebooking_Flexibility_SpecialRequestTitle;
        
        public bool ShowSpecialRequestField { get; set; }
        
        public string SpecialRequestValue { get; set; }
        
        public FlexibilityViewModel(IScheduleChangeRebookingWizard rebookingWizard) : base(rebookingWizard)
        {
        }

        public override void OnContinueButtonClick()
        {
            // Requires Selected to be non-null, which ContinueButtonEnabled signals. The note is
            // stored only while its field is shown.
            RebookingWizard.Flexibility = Selected.Value;

            if (ShowSpecialRequestField)
            {
                RebookingWizard.RequestDescription = SpecialRequestValue;
            }
            
            ProcessRebookingRequest();
        }

        protected override RadioButton<string>[] GetVariants()
        {
            return new []
            {
                new RadioButton<string>(AppStrings.ScheduleChangeRebooking_Flexibility_1day)
                {
                    Title = AppStrings.ScheduleChangeRebooking_Flexibility_1day
                },
                new RadioButton<string>(AppStrings.ScheduleChangeRebooking_Flexibility_2days)
                {
                    Title = AppStrings.ScheduleChangeRebooking_Flexibility_2days
                },
                new RadioButton<string>(AppStrings.ScheduleChangeRebooking_Flexibility_3days)
                {
                    Title = AppStrings.ScheduleChangeRebooking_Flexibility_3days
                },
                new RadioButton<string>(AppStrings.ScheduleChangeRebooking_Flexibility_0days)
                {
                    Title = AppStrings.ScheduleChangeRebooking_Flexibility_0days
                }
            };
        }

        protected override void CloseRebooking(ScheduleChangeRebookingOutcome outcome)
        {
            // Goes back two screens, matching the ItineraryDisruption screen that opened this one
            // for a Rebook request.
            Navigator.Back(2);
        }
    }

    public sealed class ItineraryDisruptionViewModel : BaseScheduleChangeRebooking<RequestType>
    {
        public override string Title => AppStrings.ScheduleChangeRebooking_ItineraryDisruption_Title;

        public override string Description => AppStrings.ScheduleChangeRebooking_ItineraryDisruption_Description;
        
        public ItineraryDisruptionViewModel(IScheduleChangeRebookingWizard rebookingWizard) : base(rebookingWizard)
        {
        }

        public override void OnContinueButtonClick()
        {
            var requestType = Selected.Value;
            
            RebookingWizard.RequestType = requestType;

            // Rebook asks for flexibility on a further screen, and Nothing shows an alert that
            // navigates back on close. Any other type is sent at once; among the shown options
            // these are Update and Cancel.
            if (requestType == RequestType.Rebook)
            {
                Navigator.NavigateTo(new SingleScreen(typeof(FlexibilityViewModel), NavigationParameter));
            }
            else if(requestType == RequestType.Nothing)
            {
                AlertHelper.ShowOkDialog(AppStrings.ScheduleChangeRebooking_ItineraryDisruption_More_time_Alert_Message,
                    AppStrings.ScheduleChangeRebooking_ItineraryDisruption_More_time_Alert_Title,
                    AppStrings.Close, NavigateBack);
            }
            else
            {
                ProcessRebookingRequest();
            }
        }

        protected override RadioButton<RequestType>[] GetVariants()
        {
            var order = OrderManager.Get(RebookingWizard.OrderId);
            // The rebook title changes for orders with no upcoming leg, that is, when
            // FirstSectorOfUpcomingLeg returns null.
            var isInUpcomingLeg = order.FirstSectorOfUpcomingLeg() != null;
            
            return new []
            {
                new RadioButton<RequestType>(RequestType.Rebook)
                {
                    Title = isInUpcomingLeg
                        ? AppStrings.ScheduleChangeRebooking_ItineraryDisruption_Request_rebooking
                        : AppStrings.ScheduleChangeRebooking_Request_rebooking_PastTrip
                },
                new RadioButton<RequestType>(RequestType.Update)
                {
                    Title = AppStrings.ScheduleChangeRebooking_ItineraryDisruption_Download_new_flights
                },
                new RadioButton<RequestType>(RequestType.Cancel)
                {
                    Title = AppStrings.ScheduleChangeRebooking_ItineraryDisruption_Cancel
                },
                new RadioButton<RequestType>(RequestType.Nothing)
                {
                    Title = AppStrings.ScheduleChangeRebooking_ItineraryDisruption_More_time
                }
            };
        }

        protected override void CloseRebooking(ScheduleChangeRebookingOutcome outcome)
        {
            // Goes back a single screen, unlike FlexibilityViewModel, which goes back two.
            NavigateBack();
        }
    }
}
