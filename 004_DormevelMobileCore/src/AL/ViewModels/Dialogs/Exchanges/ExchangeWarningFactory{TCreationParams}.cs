/*
 * Base for exchange warning factories: subclasses supply the header and description, and GetModel
 * creates any warning alert type with both already filled in.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges
{
    internal abstract class ExchangeWarningFactory<TCreationParams> : DialogsFactory<TCreationParams>
        where TCreationParams : DialogCreationParams
    {
        protected abstract string Header { get; }
        protected abstract string Description { get; }

        /// <summary>
        /// Set by derived factories before GetModel so that Header and Description getters can read
        /// it.
        /// </summary>
        protected TCreationParams CreationParams { get; set; }

        /// <summary>
        /// Reads Header and Description once, when the model is created.
        /// </summary>
        protected TModel GetModel<TModel>() where TModel : WarningAlertViewModel, new()
        {
            var model = new TModel
            {
                HeaderTitle = Header,
                BodyDescription = Description
            };

            return model;
        }
    }
}
