/*
 * Warning dialogs for exchanges that reuse WarningFragment's layout, binding and click handling,
 * and always show the ic_error icon. After the base binds the view, the body text's top margin is
 * removed and the dialog is made non-cancelable. Each bound button is recolored according to its
 * option kind. The two empty subclasses fix the view model type to the precheck and start-search
 * alert view models.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Droid.AL.Utils;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.Dialogs
{
    public class ExchangeWarningFragment<TViewModel> : WarningFragment<TViewModel>
        where TViewModel : WarningAlertViewModel
    {
        #region Methods

        public override Drawable GetTitleIcon()
        {
            return ContextCompat.GetDrawable(Activity, Resource.Drawable.ic_error);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // There is not a big header drawable and text is too high for exchange in relation to the other
            if (this.TxtBodyDescription.LayoutParameters is ViewGroup.MarginLayoutParams layoutParameters)
            {
                // Only the top margin is zeroed, and reassigning LayoutParameters makes the view
                // apply the changed margin.
                layoutParameters.TopMargin = 0;
                this.TxtBodyDescription.LayoutParameters = layoutParameters;
            }

            // Set after the base binding; this blocks closing by back press, while outside touches
            // are already disabled in the base OnCreateView.
            Cancelable = false;
        }

        protected override Action BindButton(Button button, DialogOption option)
        {
            // The base call sets the text and visibility and returns the option's action, which is
            // passed back unchanged so click handling stays in WarningFragment.
            var action = base.BindButton(button, option);

            var context = button.Context;

            // Without a context the colors cannot be read, so the button keeps its base styling.
            if (context == null) return action;

            var buttonPayColor = ColorUtils.GetColorFromResources(context, Resource.Color.red1);
            var buttonCancelColor = ColorUtils.GetColorFromResources(context, Resource.Color.white);

            // Example: a DialogOptionKind.Deafult option gets a red1 background with white text,
            // and any other kind gets a white background with red1 text.
            var isPayOption = option.Kind == DialogOptionKind.Deafult;

            var backgroundColor = isPayOption ? buttonPayColor : buttonCancelColor;
            var textColor = isPayOption ? buttonCancelColor : buttonPayColor;

            button.SetBackgroundColor(backgroundColor);
            button.SetTextColor(textColor);

            return action;
        }

        #endregion
    }

    public class ExchangePrecheckWarningFragment : ExchangeWarningFragment<ExchangePrecheckWarningAlertViewModel>
    {
    }

    public class ExchangeStartSearchWarningFragment : ExchangeWarningFragment<ExchangeStartSearchWarningAlertViewModel>
    {
    }
}
